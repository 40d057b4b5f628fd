/*
 * Central access point for the play scene's shared HUD and popups: it holds inspector-assigned
 * references to each UI component and forwards calls to them, so other code drives dialogue,
 * half-body portraits, interactions, panels and popups through one singleton. Init subscribes to
 * the stage-start and sub-stage-start events before applying play data, and on each of those
 * events the cost panel texts are refreshed from the current day's event data. The per-stat Update
 * methods rewrite a single text and show a signed change effect beside it. Popups that block
 * gameplay call InActionInput when shown and ActionInput only in their Hide method, so every show
 * must be paired with its hide.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.CommonUI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class CommonUIManager : OdinSingleton<CommonUIManager>, ILocalizable, IPlayDataApply
    {
        /// <summary>
        /// Root object toggled by ShowUI and HideUI.
        /// </summary>
        [SerializeField]
        public GameObject _mainPanel;

        /// <summary>
        /// Awaited both while localizing and in InputPlayerName.
        /// </summary>
        [SerializeField]
        public InputNamePopup _inputNamePopup;

        /// <summary>
        /// SubscribeObserver skips this via ?. when it is unassigned, but ApplyPlayData and
        /// ApplyLocalizeData call it directly, so it must be assigned before Init or localization
        /// runs.
        /// </summary>
        [ Space ( 20.0f )]
        [SerializeField]
        public TimeUI _timeUI;

        [SerializeField]
        public Button _settingUIButton;

        /// <summary>
        /// Contains the five cost texts below; SetActiveCostPanel refreshes them only when it turns
        /// the panel on.
        /// </summary>
        [ Space ( 20.0f )]
        [SerializeField]
        public GameObject _costPanel;

        /// <summary>
        /// Besides showing the value, each cost text's transform is the anchor passed to
        /// ShowChangeAmountEffect by its Update method.
        /// </summary>
        [SerializeField]
        public Text _currentAPText;

        [SerializeField]
        public Text _maxAPText;

        [SerializeField]
        public Text _currentVitalityText;

        [SerializeField]
        public Text _maxVitalityText;

        [SerializeField]
        public Text _currentGoldText;

        [ Space ( 20.0f )]
        [SerializeField]
        public HalfBodyUI _halfBodyUI;

        [SerializeField]
        public DialogueUI _dialogueUI;

        [SerializeField]
        public HeroineDialogueUI _heroineDialogueUI;

        [SerializeField]
        public InteractionUI _interactionUI;

        /// <summary>
        /// Second InteractionUI instance; the BubbleInteraction methods mirror the Interaction
        /// methods but target this one.
        /// </summary>
        [SerializeField]
        public InteractionUI _bubbleInteractionUI;

        //선물 UI
        [SerializeField]
        public GiftUI _giftUI;

        [ Space ( 20.0f )]
        [SerializeField]
        public SettingUI _settingUI;

        [SerializeField]
        public SaveUI _saveUI;

        [SerializeField]
        public OptionUI _optionUI;

        [ Space ( 20.0f )]
        [SerializeField]
        public GameObject _heroineSummaryUIPanel;

        [SerializeField]
        public RectTransform _heroineSummaryUiPanelRectTransform;

        /// <summary>
        /// Looked up by _playDataEvent.MainCharacterID in SetActiveHeroineSummary and
        /// SetHeroineSummaryBubble, so an entry must exist for the current main character.
        /// </summary>
        [SerializeField]
        public SerializedDictionary< CharacterID , HeroineSummaryUI > _heroineSummaryUIs;

        [ Space ( 20.0f )]
        [SerializeField]
        public BottomButtonUI _bottomButtonUI;

        [ Space ( 20.0f )]
        [SerializeField]
        public Inventory _inventory;

        [SerializeField]
        public MissionUI _missionUI;

        [SerializeField]
        public CommonUI.HeroineInfoUI _heroineInfoUI;

        [SerializeField]
        public SkillUI _skillUI;

        [SerializeField]
        public CookUI _cookUI;

        [SerializeField]
        public FishIllustration _fishIllustration;

        [ Space ( 20.0f )]
        [SerializeField]
        public NoticeUI _noticeUI;

        [SerializeField]
        public RewardPopup _rewardPopup;

        [SerializeField]
        public HeroineFavorPopup _heroineFavorPopup;

        [SerializeField]
        public NewContentUI _newContentUI;

        /// <summary>
        /// Anchored position at the end of the show slide.
        /// </summary>
        public readonly Vector2 HeroineSummaryShowPosition = new Vector2(0.0f, 0.0f);

        /// <summary>
        /// Anchored position at the end of the hide slide, 270 units above the show position on y.
        /// </summary>
        public readonly Vector2 HeroineSummaryHidePosition = new Vector2(0.0f, 270.0f);

        /// <summary>
        /// Holds the latest show or hide tween so a later show can kill it.
        /// </summary>
        public Sequence _heroineSummaryShowHideSequence;

        /// <summary>
        /// Subscriptions are made before play data is applied.
        /// </summary>
        public void Init()
        {
            SubscribeObserver();

            ApplyPlayData();
        }

        public void SubscribeObserver()
        {
            // Each of StageStart and SubStageStart gets two handlers:
            // SubscribeChangeCimonUISubscribeObserverConditions, and a cost-text refresh.
            EventBus.SubscribeEvent(new EventAction<CostAmountModifyData>(EventType.StageStart, SubscribeChangeCimonUISubscribeObserverConditions));
            EventBus.SubscribeEvent(new EventAction<CostAmountModifyData>(EventType.SubStageStart, SubscribeChangeCimonUISubscribeObserverConditions));

            // The event payload is discarded; the refresh reads every value from _playDataEvent
            // instead.
            EventBus.SubscribeEvent(new EventAction<CostAmountModifyData>(EventType.StageStart, (d) => UpdateAllCost()));
            EventBus.SubscribeEvent(new EventAction<CostAmountModifyData>(EventType.SubStageStart, (d) => UpdateAllCost()));

            //TimeUI
            _timeUI?.SubscribeObserver();
        }

        public void ApplyPlayData()
        {
            //TimeUI
            _timeUI.ApplyPlayData();
        }
        
        /// <summary>
        /// Only the name popup is awaited, so every call after it runs once that popup's
        /// localization has completed, while _timeUI is localized before it.
        /// </summary>
        public async UniTask ApplyLocalizeData()
        {
            _timeUI.ApplyLocalizeData();
            await _inputNamePopup.ApplyLocalizeData(); // 이때 선택된 플레이어 언어가 적용됨

            _dialogueUI.ApplyLocalizeData();
            _heroineDialogueUI.ApplyLocalizeData();

            _halfBodyUI.ApplyLocalizeData();

            _interactionUI.ApplyLocalizeData();
            _bubbleInteractionUI.ApplyLocalizeData();

            _saveUI.ApplyLocalizeData();
            _optionUI.ApplyLocalizeData();

            _noticeUI.ApplyLocalizeData();

            _inventory.ApplyLocalizeData();
            _missionUI.ApplyLocalizeData();

            _heroineInfoUI.ApplyLocalizeData();

            _fishIllustration.ApplyLocalizeData();

            _giftUI.ApplyLocalizeData();

            _newContentUI.ApplyLocalizeData();
        }

        #region TimeUI
        public void ShowUI ()
        {
            _mainPanel.SetActive ( true );
        }

        public void HideUI ()
        {
            _mainPanel.SetActive ( false );
        }

        /// <summary>
        /// Completes when the popup's StartProcess task completes.
        /// </summary>
        public async UniTask InputPlayerName()
        {
            await _inputNamePopup.StartProcess();
        }

        public void SetActiveTimeUI ( bool isActive )
        {
            _timeUI.SetActiveTimeUI ( isActive );
        }

        public void SetActiveTimeSkipButton ( bool isActive )
        {
            _timeUI.SetActiveSkipButton ( isActive );
        }

        #endregion
        #region CostPanelUI

        /// <summary>
        /// Values that changed while the panel was hidden are caught up when it is turned back on.
        /// </summary>
        public void SetActiveCostPanel ( bool isActive )
        {
            _costPanel.SetActive ( isActive );

            if ( isActive == true )
            {
                UpdateAllCost ();
            }
        }

        #endregion
        #region HeroineSummary

        public void SetActiveHeroineSummary ( bool isActive )
        {
            // Only the summary for the current main character is toggled; other entries are left
            // as they are.
            _heroineSummaryUIs[_playDataEvent.MainCharacterID].gameObject.SetActive ( isActive );
        }

        public void SetHeroineSummaryBubble ( CharacterID characterID , CharacterBubbleType type )
        {
            _heroineSummaryUIs[_playDataEvent.MainCharacterID].CharacterBubbleSet ( characterID , type );
        }

        /// <summary>
        /// Contents are updated and the panel activated before the slide, so the panel is visible
        /// at its current position while it moves down to the show position over 0.75 seconds.
        /// </summary>
        public void ShowHeroineSummaryPanel ()
        {
            // Update
            UpdateSummaryUI ();

            _heroineSummaryUIPanel.SetActive ( true );

            // Killing the stored sequence and every tween on the rect transform stops a running
            // hide, so its deactivate callback cannot turn the panel off after this show.
            _heroineSummaryShowHideSequence?.Kill ();
            DOTween.Kill ( _heroineSummaryUiPanelRectTransform );
            _heroineSummaryShowHideSequence = DOTween.Sequence ();
            _heroineSummaryShowHideSequence.Append ( _heroineSummaryUiPanelRectTransform.DOAnchorPos ( HeroineSummaryShowPosition , 0.75f ).SetEase ( Ease.OutCubic ) );
        }

        /// <summary>
        /// The panel stays active during the 0.75 second slide to the hide position and is
        /// deactivated only by the callback appended after it.
        /// </summary>
        public void HideHeroineSummaryPanel ()
        {
            DOTween.Kill ( _heroineSummaryUiPanelRectTransform );
            _heroineSummaryShowHideSequence = DOTween.Sequence ();
            _heroineSummaryShowHideSequence.Append ( _heroineSummaryUiPanelRectTransform.DOAnchorPos ( HeroineSummaryHidePosition, 0.75f ).SetEase ( Ease.OutCubic ) );
            _heroineSummaryShowHideSequence.AppendCallback
                (
                    delegate ()
                    {
                        _heroineSummaryUIPanel.SetActive ( false );
                    }
                );
        }

        #endregion
        #region BottomButton

        /// <summary>
        /// Toggles only the fish illustration entry of the bottom buttons.
        /// </summary>
        public void SetActiveFishIllustrationButton ( bool isActive )
        {
            _bottomButtonUI.SetActiveUIButton ( UIType.FishIllustrationUI , isActive );
        }

        public void SetActiveBottomButton ( bool isActive )
        {
            _bottomButtonUI.SetActive ( isActive );
        }

        public void SetActiveInventoryBadge ( bool isActive )
        {
            _bottomButtonUI.SetActiveInventoryBadge ( isActive );
        }

        public void SetActiveMissionBadge ( bool isActive )
        {
            _bottomButtonUI.SetActiveMissionBadge ( isActive );
        }

        public void SetActiveFishIllustrationBadge ( bool isActive )
        {
            _bottomButtonUI.SetActiveFishIllustrationBadge ( isActive );
        }

        #endregion
        #region SaveUI


        /// <summary>
        /// Setting, save and option UIs are each opened through their own ShowUI.
        /// </summary>
        public void ShowSettingUI ()
        {
            _settingUI.ShowUI ();
        }

        public void SetActiveSettingButton ( bool isActive )
        {
            _settingUIButton.gameObject.SetActive ( isActive );
        }

        public void ShowSaveUI ()
        {
            _saveUI.ShowUI ();
        }

        public void ShowOptionUI ()
        {
            _optionUI.ShowUI ();
        }

        #endregion
        #region NormalDialogue

        /// <summary>
        /// Finishes when the dialogue UI's task finishes; autoClose is passed through unchanged.
        /// </summary>
        public async UniTask StartDialogue ( DialogueData data , bool autoClose = true )
        {
            await _dialogueUI.StartDialogue ( data , autoClose );
        }

        /// <summary>
        /// List overload; hands the whole list to the dialogue UI in one call.
        /// </summary>
        public async UniTask StartDialogue ( List < DialogueData > datas , bool autoClose = true )
        {
            await _dialogueUI.StartDialogue ( datas , autoClose );
        }

        /// <summary>
        /// Unlike HideHeroineDialogue, this only ends the dialogue and leaves the GameObject
        /// active.
        /// </summary>
        public void HideDialogue ()
        {
            _dialogueUI.EndDialogue ();
        }

        #endregion
        #region HeroineDialogue

        public async UniTask StartHeroineDialogue ( DialogueData data , bool autoClose = true )
        {
            await _heroineDialogueUI.StartDialogue ( data , autoClose );
        }

        public async UniTask StartHeroineDialogue ( List < DialogueData > datas , bool autoClose = true )
        {
            await _heroineDialogueUI.StartDialogue ( datas , autoClose );
        }

        /// <summary>
        /// Ends the dialogue and then also deactivates the heroine dialogue object.
        /// </summary>
        public void HideHeroineDialogue ()
        {
            _heroineDialogueUI.EndDialogue ();
            _heroineDialogueUI.gameObject.SetActive ( false );
        }

        #endregion
        #region HalfBody

        /// <summary>
        /// Returns the name the half-body UI reports for that position.
        /// </summary>
        public string ActiveHalfBodyName ( HalfBodyPosition position )
        {
            return _halfBodyUI.Get ( position );
        }

        public void SetActiveHalfBodyUIDimImage ( bool isActive )
        {
            _halfBodyUI.SetActiveDimImage ( isActive );
        }

        public void ChangeHalfBodyPosition ( HalfBodyPosition position , string name )
        {
            _halfBodyUI.ChangePosition ( position , name );
        }

        public void SetHalfBodyEmotion ( string name , HalfBodyEmotion emotion )
        {
            _halfBodyUI.SetEmotion ( name , emotion );
        }

        public void StartHalfBodyTalk ( string name )
        {
            _halfBodyUI.StartTalk ( name );
        }

        public void StopHalfBodyTalk ( string name )
        {
            _halfBodyUI.StopTalk ( name );
        }

        /// <summary>
        /// _halfBodyUI.Init runs before every show; duration defaults to 0.
        /// </summary>
        public async UniTask ShowHalfBody ( HalfBodyPosition position , string name , HalfBodyEmotion emotion = HalfBodyEmotion.Normal , float duration = 0.0f )
        {
            _halfBodyUI.Init ();
            await _halfBodyUI.ShowHalfBody ( position , name , emotion , duration );
        }

        /// <summary>
        /// Overload by name hides one portrait; the parameterless overload below hides through
        /// Hide.
        /// </summary>
        public void HideHalfBody ( string name )
        {
            _halfBodyUI.HideHalfBody ( name );
        }
        public void HideHalfBody ()
        {
            _halfBodyUI.Hide ();
        }

        #endregion
        #region Interaction

        public async UniTask StartInteraction ( InteractionUIData data , bool dimImageButtonInteractable = true )
        {
            await _interactionUI.StartInteraction ( data , dimImageButtonInteractable );
        }

        public async UniTask StartInteraction ( List < InteractionUIData > datas , bool dimImageButtonInteractable = true )
        {
            await _interactionUI.StartInteraction ( datas , dimImageButtonInteractable );
        }

        public void ShowInteraction ()
        {
            _interactionUI.StartShow ();
        }

        /// <summary>
        /// After starting the hide, the interaction UI's sound state is reset with InitSound.
        /// </summary>
        public void HideInteraction ()
        {
            _interactionUI.StarrtHide ();
            _interactionUI?.InitSound ();
        }

        /// <summary>
        /// Ends the interaction, then resets sound the same way as HideInteraction.
        /// </summary>
        public void EndInteraction ()
        {
            _interactionUI.EndInteraction ();
            _interactionUI?.InitSound ();
        }

        #endregion
        #region BubbleInteraction

        /// <summary>
        /// Same flow as StartInteraction, against the bubble instance.
        /// </summary>
        public async UniTask StartBubbleInteraction ( InteractionUIData data , bool dimImageButtonInteractable = true )
        {
            await _bubbleInteractionUI.StartInteraction ( data , dimImageButtonInteractable );
        }

        public async UniTask StartBubbleInteraction ( List < InteractionUIData > datas , bool dimImageButtonInteractable = true )
        {
            await _bubbleInteractionUI.StartInteraction ( datas , dimImageButtonInteractable );
        }

        public void ShowBubbleInteraction ()
        {
            _bubbleInteractionUI.StartShow ();
        }

        /// <summary>
        /// Starts the bubble hide and resets its sound state.
        /// </summary>
        public void HideBubbleInteraction ()
        {
            _bubbleInteractionUI.StarrtHide ();
            _bubbleInteractionUI?.InitSound ();
        }

        public void EndBubbleInteraction ()
        {
            _bubbleInteractionUI.EndInteraction ();
            _bubbleInteractionUI?.InitSound ();
        }

        #endregion
        #region Inventory

        public void ShowInventory ()
        {
            _inventory.ShowUI ();
        }

        public void HideInventory ()
        {
            _inventory.HideUI ();
        }

        #endregion
        #region Mission

        public void ShowMissionUI ()
        {
            _missionUI.ShowUI ();
        }

        public void HideMissionUI ()
        {
            _missionUI.HideUI ();
        }

        #endregion
        #region HeroineInfo

        public void ShowHeroineInfo ()
        {
            _heroineInfoUI.ShowUI ();
        }

        public void HideHeroineInfo ()
        {
            _heroineInfoUI.HideUI ();
        }

        #endregion
        #region Skill

        public void ShowSkillUI ()
        {
            _skillUI.ShowUI ();
        }

        public void HideSkillUI ()
        {
            _skillUI.HideUI ();
        }

        #endregion
        #region FishIllustration

        /// <summary>
        /// Gameplay input is turned off before the illustration opens; only HideFishIllustration
        /// turns it back on.
        /// </summary>
        public void ShowFishIllustration ()
        {
            PlayGlobalSetting._instance.InActionInput ();
            _fishIllustration.ShowUI ();
        }

        /// <summary>
        /// Closes first, then restores input, mirroring the show order.
        /// </summary>
        public void HideFishIllustration ()
        {
            _fishIllustration.HideUI ();
            PlayGlobalSetting._instance.ActionInput ();
        }

        #endregion
        #region CookUI

        /// <summary>
        /// Same input pairing as the fish illustration: off on show, back on only in HideCookUI.
        /// </summary>
        public void ShowCookUI ()
        {
            PlayGlobalSetting._instance.InActionInput ();
            _cookUI.ShowUI ();
        }

        public void HideCookUI ()
        {
            _cookUI.HideUI ();
            PlayGlobalSetting._instance.ActionInput ();
        }

        #endregion
        #region NoticeUI

        /// <summary>
        /// Duration defaults to 2 seconds and is handed to the notice UI.
        /// </summary>
        public void ShowNotice ( string noticeText , float duration = 2.0f )
        {
            _noticeUI.ShowUI ( noticeText , duration );
        }

        public void HideNoticeUI ()
        {
            _noticeUI.HideUI ();
        }

        #endregion
        #region RewardPopup

        /// <summary>
        /// Reads the popup's own IsShow flag.
        /// </summary>
        public bool IsRewardPopupActive => _rewardPopup.IsShow;

        /// <summary>
        /// Input is turned off before the popup is awaited and is not turned back on when the task
        /// completes; HideRewardPopup restores it.
        /// </summary>
        public async UniTask ShowRewardPopup ( RewardSlotData data )
        {
            PlayGlobalSetting._instance.InActionInput ();
            await _rewardPopup.ShowPopup ( data );
        }

        /// <summary>
        /// List overload with the same input handling.
        /// </summary>
        public async UniTask ShowRewardPopup ( List < RewardSlotData > datas )
        {
            PlayGlobalSetting._instance.InActionInput ();
            await _rewardPopup.ShowPopup ( datas );
        }

        public void HideRewardPopup ()
        {
            _rewardPopup.HidePopup ();
            PlayGlobalSetting._instance.ActionInput ();
        }

        #endregion
        #region HeroineFavorPopup

        /// <summary>
        /// The popup is reinitialized before every show; input stays off until
        /// HideHeroineFavorPopup.
        /// </summary>
        public async UniTask ShowHeroineFavorPopup ( HeroineFavorPopupData data )
        {
            PlayGlobalSetting._instance.InActionInput ();
            _heroineFavorPopup.Init ();

            await _heroineFavorPopup.ShowPopup ( data );
        }

        public void HideHeroineFavorPopup ()
        {
            _heroineFavorPopup.HidePopup ();
            PlayGlobalSetting._instance.ActionInput ();
        }

        #endregion
        #region NewContent

        /// <summary>
        /// The object is activated before ShowUI is awaited; HideNewContentUI reverses this,
        /// calling HideUI before deactivating it.
        /// </summary>
        public async UniTask ShowNewContentUI ( NewContentUIData data )
        {
            PlayGlobalSetting._instance.InActionInput ();
            _newContentUI.gameObject.SetActive ( true );
            await _newContentUI.ShowUI ( data );
        }

        public void HideNewContentUI ()
        {
            _newContentUI.HideUI ();
            _newContentUI.gameObject.SetActive ( false );
            PlayGlobalSetting._instance.ActionInput ();
        }

        #endregion
        #region GiftUI

        /// <summary>
        /// Returns the ItemID the gift UI yields for that character.
        /// </summary>
        public async UniTask<ItemID> SelectGift ( CharacterID characterID )
        {
            return await _giftUI.SelectGift ( characterID );
        }

        #endregion

        /// <summary>
        /// The text shows the stored total from the current day's data, while data.Amount is only
        /// the change shown in the effect, and data.Type is cast to PlayHudCost for it.
        /// </summary>
        public void UpdateApCost ( CostAmountModifyData data )
        {
            _currentAPText.text = _playDataEvent.CurrentDayEventData.CurrentActionPointAmount.ToString ();

            string amountPrefix = string.Empty;

            // Non-negative amounts get "+"; negative ones already carry "-" from ToString. Amount
            // 3 gives "+3", amount -2 gives "-2".
            if ( data.Amount >= 0 )
                amountPrefix = "+";

            // A zero change is prefixed with "+" above but shows no effect here, so only the text
            // is updated.
            if ( data.Amount != 0)
                ShowChangeAmountEffect ( _currentAPText.transform , (PlayHudCost)data.Type , amountPrefix + data.Amount.ToString () , Color.white , Color.black );
        }

        /// <summary>
        /// Same pattern as UpdateApCost for the maximum action point text.
        /// </summary>
        public void UpdateMaxApCost ( CostAmountModifyData data )
        {
            _maxAPText.text = _playDataEvent.CurrentDayEventData.MaximumActionPointAmount.ToString ();

            string amountPrefix = string.Empty;

            if ( data.Amount >= 0 )
                amountPrefix = "+";

            if ( data.Amount != 0)
                ShowChangeAmountEffect ( _maxAPText.transform , (PlayHudCost)data.Type , amountPrefix + data.Amount.ToString () , Color.white , Color.black );
        }

        /// <summary>
        /// Same pattern for current health, shown in the vitality text.
        /// </summary>
        public void UpdateHpCost ( CostAmountModifyData data )
        {
            _currentVitalityText.text = _playDataEvent.CurrentDayEventData.CurrentHealthPointAmount.ToString ();

            string amountPrefix = string.Empty;

            if ( data.Amount >= 0 )
                amountPrefix = "+";

            if ( data.Amount != 0)
                ShowChangeAmountEffect ( _currentVitalityText.transform , (PlayHudCost)data.Type , amountPrefix + data.Amount.ToString () , Color.white , Color.black );
        }

        /// <summary>
        /// Same pattern for maximum health, shown in the max vitality text.
        /// </summary>
        public void UpdateMaxHpCost ( CostAmountModifyData data )
        {
            _maxVitalityText.text = _playDataEvent.CurrentDayEventData.MaximumHealthPointAmount.ToString ();

            string amountPrefix = string.Empty;

            if ( data.Amount >= 0 )
                amountPrefix = "+";

            if ( data.Amount != 0)
                ShowChangeAmountEffect ( _maxVitalityText.transform , (PlayHudCost)data.Type , amountPrefix + data.Amount.ToString () , Color.white , Color.black );
        }

        /// <summary>
        /// Same pattern for gold.
        /// </summary>
        public void UpdateGoldCost ( CostAmountModifyData data )
        {
            _currentGoldText.text = _playDataEvent.CurrentDayEventData.Gold.ToString ();

            string amountPrefix = string.Empty;

            if ( data.Amount >= 0 )
                amountPrefix = "+";

            if ( data.Amount != 0)
                ShowChangeAmountEffect ( _currentGoldText.transform, (PlayHudCost)data.Type , amountPrefix + data.Amount.ToString () , Color.white , Color.black );
        }

        /// <summary>
        /// Rewrites all five texts without any change effect; called on stage and sub-stage start
        /// and when the cost panel is turned on.
        /// </summary>
        public void UpdateAllCost ()
        {
            _currentAPText.text = _playDataEvent.CurrentDayEventData.CurrentActionPointAmount.ToString ();

            _maxAPText.text = _playDataEvent.CurrentDayEventData.MaximumActionPointAmount.ToString ();

            _currentVitalityText.text = _playDataEvent.CurrentDayEventData.CurrentHealthPointAmount.ToString ();

            _maxVitalityText.text = _playDataEvent.CurrentDayEventData.MaximumHealthPointAmount.ToString ();

            _currentGoldText.text = _playDataEvent.CurrentDayEventData.Gold.ToString ();
        }
    }
}
