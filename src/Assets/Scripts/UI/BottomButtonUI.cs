/*
 * Bottom menu bar holding five BottomButtons. Init prepares them, fills localized labels and hooks
 * click handlers that hide the bar and open the matching screen through CommonUIManager. Show and
 * Hide toggle only the main panel. The other methods switch the fish illustration button and the
 * three badges on and off, from save data or from callers.
 */
using System;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    public class BottomButtonUI : MonoBehaviour, IInitializable, IPlayDataApply, ILocalizable, IShowable
    {
        [SerializeField] public GameObject _mainPanel;

        [SerializeField] public BottomButton _inventoryButton;
        [SerializeField] public BottomButton _heroineInfoButton;
        [SerializeField] public BottomButton _missionButton;
        [SerializeField] public BottomButton _skillButton;
        [SerializeField] public BottomButton _fishIllustrationButton;

        /// <summary>
        /// Meant to run once: each button's own Init is guarded, but every call here adds another
        /// set of click listeners.
        /// </summary>
        public void Init()
        {
            _inventoryButton.Init();
            _heroineInfoButton.Init();
            _missionButton.Init();
            _skillButton.Init();
            _fishIllustrationButton.Init();

            _inventoryButton.Button.onClick.AddListener(() =>
            {
                // Clicks are dropped while TimeManager is moving to the next time or day; the fish
                // illustration button has no such check.
                if (TimeManager.Instance.IsGoingNextTime || TimeManager.Instance.IsGoingNextDay)
                    return;

                Hide();
                CommonUIManager.Instance.ShowInventory();
            });
            _heroineInfoButton.Button.onClick.AddListener(() =>
            {
                if (TimeManager.Instance.IsGoingNextTime || TimeManager.Instance.IsGoingNextDay)
                    return;

                CommonUIManager.Instance.ShowHeroineInfo();
                Hide();
            });
            _missionButton.Button.onClick.AddListener(async () =>
            {
                if (TimeManager.Instance.IsGoingNextTime || TimeManager.Instance.IsGoingNextDay)
                    return;

                Hide();
                CommonUIManager.Instance.ShowMissionUI();
            });
            _fishIllustrationButton.Button.onClick.AddListener(() =>
            {
                Hide();
                CommonUIManager.Instance.ShowFishIllustration();
            });

            // ApplyLocalizeData contains no await, so the labels are set synchronously before Init
            // returns even though the task is forgotten.
            ApplyLocalizeData().Forget();
        }

        public async UniTask ApplyLocalizeData()
        {
            _inventoryButton.Text.text = _("Phone.Inventory");
            _heroineInfoButton.Text.text = _("Phone.Heroine");
            _missionButton.Text.text = _("Phone.Mission");
            _fishIllustrationButton.Text.text = _("FishIllustration.PopupButton.Text");
        }

        public void ApplyPlayData()
        {
            // Fish illustration button visibility follows the flag in the main system save data.
            _fishIllustrationButton.gameObject.SetActive(PlayDataManager.Instance.MainSystemSaveData.IsActiveFishIllustrationButton);
        }
        
        public void SetActiveFishIllustrationButton(bool isActive)
        {
            _fishIllustrationButton.gameObject.SetActive(isActive);
        }

        public void SetInventoryBadge(bool isActive)
        {
            _inventoryButton.SetBadge(isActive);
        }

        public void SetMissionBadge(bool isActive)
        {
            _missionButton.SetBadge(isActive);
        }

        public void SetFishIllustrationBadge(bool isActive)
        {
            _fishIllustrationButton.SetBadge(isActive);
        }

        public void SetActive(bool isActive)
        {
            if (isActive) Show();
            else Hide();
        }

        /// <summary>
        /// Only UIType.FishIllustrationUI is handled; any other type leaves the bar unchanged.
        /// </summary>
        public void SetActiveUIButton(UIType uiType, bool isActive)
        {
            if (uiType == UIType.FishIllustrationUI)
                SetActiveFishIllustrationButton(isActive);
        }

        public void SetActiveInventoryBadge(bool isActive) => SetInventoryBadge(isActive);

        public void SetActiveMissionBadge(bool isActive) => SetMissionBadge(isActive);

        public void SetActiveFishIllustrationBadge(bool isActive) => SetFishIllustrationBadge(isActive);

        // Localized text of a key
        public static string _(string key) => LocalizeManager.LocalizeText(key);

        /// <summary>
        /// Toggles _mainPanel rather than this GameObject, so this component stays active while the
        /// bar is hidden.
        /// </summary>
        public void Show()
        {
            _mainPanel.SetActive(true);
        }

        public void Hide()
        {
            _mainPanel.SetActive(false);
        }
    }
}
