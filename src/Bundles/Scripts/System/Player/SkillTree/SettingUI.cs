using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Gpm.Ui;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TabController = Gpm.Ui.TabController;

namespace Obmelia.PlayScene
{
    public class SettingUI : ClosableUI, IInitializable, ILocalizable
    {
        #region Types

        #endregion

        #region Variables

        [SerializeField] public Button _saveButton;
        [SerializeField] public Text _saveButtonText;

        [Space]
        [SerializeField] public Button _optionButton;
        [SerializeField] public Text _optionButtonText;
        
        [Space]
        [SerializeField] public Button _goTitleButton;
        [SerializeField] public Text _goTitleButtonText;

        #endregion

        #region Constructors

        #endregion

        #region Public Methods

        public void Init()
        {
            
        }
        
        public async UniTask ApplyLocalizeData()
        {
            await FontManager.ApplyFont(this);
            
            _saveButtonText.text = LocalizeManager.LocalizeService.Get("Ui.SaveButton.Text");
            _optionButtonText.text = LocalizeManager.LocalizeService.Get("Ui.OptionButton.Text");
            _goTitleButtonText.text = LocalizeManager.LocalizeService.Get("Ui.GoTitleButton.Text");
        }

        public void OnOptionButtonClick()
        {
            OptionUI.Show();
        }
        
        public void OnGoTitleButtonClick()
        {
            OpenUI();
        }

        public static async void OnTestButtonClick()
        {
            var uiSystem = MainSystem.RootScope.Container.Resolve<UiSystem>();

            await uiSystem.GetUIComponent<SkillUI>(SkillUI.UIName).ShowAsync();
        }

        #endregion

        #region MonoBehaviour Methods

        #endregion
    }
}
