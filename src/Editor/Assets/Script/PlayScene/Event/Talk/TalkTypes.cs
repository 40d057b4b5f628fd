using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Buff;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.Event.Talk
{
    // The three answer button styles of a talk event
    public enum TalkButtonType { One, Two, Three }

    // The heroine's half body shown in a talk event
    public class TalkCharacterView : MonoBehaviour
    {
        [SerializeField] public SkeletonAnimation SkeletonAnimation;
    }

    public static class PlayScene_Module
    {
        public static TalkCharacterView Character => Object.FindAnyObjectByType<TalkCharacterView>();
    }

    public partial class NewTakaneTalkEvent_1
    {
        public override CharacterID CharacterID => CharacterID.Takane;

        // one line per heart of the favour gauge
        public override List<DialogueData> EndDialogueDatas { get; } = new()
        {
            new(CharacterID.Takane.ToString(), "Talk.Takane1.End1") { CharacterID = CharacterID.Takane, Type = DialogueType.Talk, DisplayHeartMat = true },
            new(CharacterID.Takane.ToString(), "Talk.Takane1.End2") { CharacterID = CharacterID.Takane, Type = DialogueType.Talk, DisplayHeartMat = true },
            new(CharacterID.Takane.ToString(), "Talk.Takane1.End3") { CharacterID = CharacterID.Takane, Type = DialogueType.Talk, DisplayHeartMat = true },
        };

        public const int BaseTalkFavor = 1;
        public const int TalkVitalityCost = 1;

        // Asks, waits for an answer, fills the gauge, then gives the favour (the heroine's menu counts today's talk)
        public override async UniTask Play(bool isGallery)
        {
            gameObject.SetActive(true);
            Activate();
            // each talk fills the gauge anew: it has one end line per step (TalkEventModule.cs:182 reads EndDialogueDatas[step - 1])
            _module.FavorGage = 0;
            await _module.Ready();
            await Ready();
            await UniTask.WaitUntil(() => _module._isSelected);

            var favor = BaseTalkFavor + BuffManager.Instance.Value(BuffID.HeroineTalkFavorIncrease);
            await _module.IncreaseFavorGage(Mathf.Min(favor, EndDialogueDatas.Count));
            _module.DecreaseVitality(Mathf.Max(0, TalkVitalityCost - BuffManager.Instance.Value(BuffID.HeroineTalkVitalityIncrease)));
            await ShowResult();

            if (!isGallery) CharacterManager.Instance.IncreaseFavor(CharacterID, _module.HeartCount);

            // the End button (NewTalkEventModule.End shows it) closes her talk's screen
            bool closed = false;
            _module._endButton.onClick.RemoveAllListeners();
            _module._endButton.onClick.AddListener(() => closed = true);
            await UniTask.WaitUntil(() => closed);
            _module._endButton.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
