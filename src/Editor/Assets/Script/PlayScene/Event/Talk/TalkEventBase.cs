/*
 * An abstract talk event that delegates its visuals and state to a NewTalkEventModule. Init starts
 * the event's BGM, and Activate hands the module this event. Ready resets selection and heart
 * count, shows three choice buttons and shakes the camera. ShowResult plays a half-body animation,
 * then ends the module. Subclasses supply the character and the end dialogue list, whose count the
 * module uses as the favor gauge's full scale. Activate must run before any favor-gauge update.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event.Talk
{
    public abstract class NewTalkEventBase : MonoBehaviourEventBase
    {
        [SerializeField] public NewTalkEventModule _module;

        public abstract CharacterID CharacterID { get; }

        [Space]
        [SerializeField] public float SpinSpeed;
        [SerializeField] public Vector2 Center;
        [SerializeField] public Vector2 Range;

        [Space]
        [SerializeField] public AudioClip _bgm;
        public abstract List<DialogueData> EndDialogueDatas { get; }

        public override bool CanSet => false;
        /// <summary>
        /// The name from GetIMname is used twice, once as the folder prefix and once as the file
        /// prefix.
        /// </summary>
        public string HalfBody => $"Assets/StandImage/{CharacterID.GetIMname()}_IM/{CharacterID.GetIMname()}_IM_Simple.png";

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
            SoundManager.Instance.PlayBGM(_bgm);
        }

        public override bool Activate()
        {
            // Pool setup inside the module happens only on its first Init. Storing this event
            // there lets the gauge code read EndDialogueDatas.
            _module.Init(this);
            return true;
        }

        public override bool Deactivate()
        {
            return true;
        }

        public virtual async UniTask Ready()
        {
            // Cleared here because any shown button sets it back to true through OnSelect.
            _module._isSelected = false;

            _module.HeartCount = 0;
            // Buttons appear 0.1 s apart, so this await lasts about 0.3 s before the shake starts.
            await _module.ShowSelection(new List<TalkButtonData>()
            {
                new("~", type: TalkButtonType.Two),
                new("~", type: TalkButtonType.Three),
                new("~", type: TalkButtonType.One),
            });

            await _module.ShakeCamera();
        }

        public async UniTask ShowResult()
        {
            await _module.SetHalfbody(PlayScene_Module.Character.SkeletonAnimation, "Story/06");
            await _module.End();
        }
    }
}
