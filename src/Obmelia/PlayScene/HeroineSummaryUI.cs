using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Content;
using Obmelia.Settings;

using static Obmelia.PlayScene.CharacterBubbleType;
using Obmelia.SaveData;
using Obmelia.Phases.GameContents.Stories;
using Obmelia.Phases.GameContents.Tutorials;

namespace Obmelia.PlayScene
{
    public class HeroineSummaryUI : MonoBehaviour, IInitializable<CharacterID>, IPlayDataApply
    {
        [SerializeField] public Button _bubbleButton;
        [SerializeField] public Button _portraitButton;

        [SerializeField] public HeroineEventBubble _bubble;
        [SerializeField] public Text _favorText;
        [SerializeField] public Slider _favorSlider;

        public CharacterID _characterID;

        public void Init(CharacterID characterID)
        {
            _characterID = characterID;

            IPlayDataApply.ActionForPlayData += ApplyPlayData;

            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            {
                _bubbleButton.onClick.AddListener(() => GameManager.CurrentSceneComponent.HeroinePage.PortraitPage.OpenUI(_characterID));
                _portraitButton.onClick.AddListener(() => GameManager.CurrentSceneComponent.HeroinePage.PortraitPage.OpenUI(_characterID));
            }

            EventDispatcher.OnEvent<UpdateHeroineEvent>(this.gameObject, v =>
            {
                ApplyPlayData();
            });
            EventDispatcher.OnEvent<FPSUpdateEvent>(this.gameObject, v =>
            {
                ApplyPlayData();
            });

            EventDispatcher.OnEvent<WaitCatchedEvent>(this.gameObject, v =>
            {
                SetEventBubble((DateTime.Instance.NowDateTime.Month == 12 && 12 < (int)DateTime.Instance.NowDateTime.Day) || (DateTime.Instance.NowDateTime.Month == 1 && (int)DateTime.Instance.NowDateTime.Day <= 3) ? CharacterBubbleType.DateSpecial : WaitingRod);
            });
            EventDispatcher.OnEvent<FishingModeEvent>(this.gameObject, v =>
            {
                if (isActiveAndEnabled == false) return;
                if (isActiveAndEnabled && v.IsBellActive == false)
                    _bubble.gameObject.SetActive(false);
            });
            EventDispatcher.OnEvent<StoryStartEvent>(this.gameObject, v =>
            {
                SetEventBubble(StoryExists);
            });
            EventDispatcher.OnEvent<StoryEndEvent>(this.gameObject, v =>
            {
                if (StoryBoard.CurrentStoryPhase == null || StoryBoard.CurrentStoryPhase.HeroineID == _characterID) SetEventBubble(Default);
            });
            EventDispatcher.OnEvent<TutorialEndEvent>(this.gameObject, v =>
            {
                if (v.CharacterID == _characterID) SetEventBubble(Default);
            });
            EventDispatcher.OnEvent<StoryFlagChangedEvent>(this.gameObject, v =>
            {
                var hasNewStory = StoryBoard.WillExistNewStory(false);
                var hasNewTutorial = TutorialBoard.WillExistTutorial();
                if (hasNewStory || hasNewTutorial)
                    if (GameManager.CurrentSceneComponent.HeroinePage.PortraitPage.CurrentCharacterID == _characterID)
                    {
                        SetEventBubble(StoryExists);
                        ReshowStoryBubble(_characterID);
                    }
            });

            EventDispatcher.OnEvent<SceneEndEvent>(gameObject, v =>
            {
                IPlayDataApply.ActionForPlayData -= ApplyPlayData;
            });
        }

        public void ApplyPlayData()
        {
            UpdateFavor();
            
            if ((DateTime.Instance.NowDateTime.Month == 12 && 12 < (int)DateTime.Instance.NowDateTime.Day) || (DateTime.Instance.NowDateTime.Month == 1 && (int)DateTime.Instance.NowDateTime.Day <= 3))
                SetEventBubble(DateSpecial);
        }

        public void SetEventBubble(CharacterBubbleType type)
        {
#if Release2
            _bubble.gameObject.SetActive(false);
#else
            _bubble.Init(type);
            _bubble.gameObject.SetActive(type != Default);
#endif
        }

        public void UpdateFavor()
        {
            var playerDataSheet = GameManager.PlayData.HeroineSheet;
            int currentFavor = PlayManager.PlayData.HeroineData.Characters.LookUp(_characterID).Favor;
            _favorText.text = $"{currentFavor} / {playerDataSheet.GetFavorRequire(_characterID)}";
            _favorSlider.normalizedValue = (float)currentFavor / playerDataSheet.GetFavorRequire(playerDataSheet.MasterData.GetLastLevelCharacter());
        }

        public void ReshowStoryBubble(CharacterID characterID)
        {
            if (this.isActiveAndEnabled == false) return;

            _bubble.gameObject.SetActive(false);

            DOTween.Sequence()
                .AppendInterval(0.25f)
                .AppendCallback(() => SetEventBubble(StoryExists))
                .SetLink(this.gameObject)
                .Play();
        }
    }
}
