/*
 * A scene event that can be set only while no save is loading and the JULIA_JELLYFISH_TALK ID is
 * not yet marked started. In normal play it shows the player UI, hides the UI with the BASE input
 * colour, awaits the talk and closing steps, then disables its own object; gallery play returns at
 * once.
 */
#region

using Cysharp.Threading.Tasks;
using DG.Tweening;
using GPM.PlayScene.Event;
using Obmelia.PlayScene.Base;
using UnityEngine;
using Utility;

#endregion

namespace Obmelia.PlayScene.Event
{
    public class JuliaJellyFishTalk : MonoBehaviourEventBase, ISleepStart, IAutoStartEvent
    {
        #region 인스펙터

        [SerializeField] public GameObject _eventKitchen;

        [Space] [SerializeField] public AudioClip _bgm;

        #endregion


        #region 변수

        public override bool CanSet => StoryManager.Instance.IsSaveLoad == false &&
                                       StoryManager.Instance.CheckEventIDStarted((uint)EventID.JULIA_JELLYFISH_TALK) == false;

        #endregion


        #region 라이프사이클

        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            // Point the delegates exposed by the base class at this class's own activate,
            // deactivate and play methods.
            FuncActivate = Activate;
            FuncDeactivate = Deactivate;
            FuncPlay = Play;
        }


        public override bool Activate()
        {
            gameObject.SetActive(true);
            return true;
        }

        public override bool Deactivate()
        {
            gameObject.SetActive(false);
            return true;
        }

        #endregion


        #region 로직

        public override async UniTask Play(bool isGallery)
        {
            // Gallery replay has nothing to show for this event, so the UI and the object's active
            // state stay untouched.
            if (isGallery)
            {
                return;
            }

            await StartTalk();
            await PlayTalk();
            await EndTalk();
            gameObject.SetActive(false);
        }


        public async UniTask StartTalk()
        {
            await UIManager.Instance.Show<PlayerUI>();
            // The player UI show is awaited before this hide starts, so the two UI changes never
            // overlap.
            await UIManager.Instance.Hide(false, default, InputColorPanel.Color.BASE);
        }

        public async UniTask PlayTalk() { }


        public static async UniTask EndTalk()
        {
        }

        #endregion


        #region 백그라운드

        #endregion
    }
}
