using System;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Obmelia.InGameInfo;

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

        public void Init()
        {
            _inventoryButton.Init();
            _heroineInfoButton.Init();
            _missionButton.Init();

            _inventoryButton.Button.onClick.AddListener(() =>
            {
                if (TimeManager.Instance.IsChangingTime)
                    return;

                SectorUIManager.Instance.HideItemInventoryButton();
                ItemInventoryManager.Instance.ShowItemInventory();
            });
            _heroineInfoButton.Button.onClick.AddListener(() =>
            {
                if (TimeManager.Instance.IsChangingTime)
                    return;

                HeroineInfoManager.Instance.Open();
                Hide();
            });
            _missionButton.Button.onClick.AddListener(async () =>
            {
                if (TimeManager.Instance.IsChangingTime)
                    return;

                Hide();
                await MissionViewUIManager.Instance.Show();
            });
            _fishIllustrationButton.Button.onClick.AddListener(async () =>
            {
                var mainScene = PlayScene.Instance;
                
                bool isShow = await PopupManager.Instance.ShowAsyncNotSkipAble(_("FishIllustration.Popup.Text"), 2f);
                if (!isShow)
                    return;
                
                await SaveManager.SaveAsync(SaveType.System);
                await FlowchartManager.Instance.RunBlockAsync("FishIllustration", mainScene, latest : true);

                mainScene.ChangeScene(SceneType.GameMenu, new GameMenuParameter{Index = 32}, beSaveSceneStack : false);
            });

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
