/*
 * Runs the in-game settings menu, whose three buttons open the save screen, open the option
 * screen, or return to the title scene. Init attaches the click handlers, and ShowUI calls Init
 * before showing the menu, so callers do not need a separate setup step. Opening and closing only
 * switch the GameObject on or off and finish at once. Returning to the title closes the menu,
 * raises the back-to-title delegate and then awaits the scene change, in that order.
 */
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

        /// <summary>
        /// Set by the first Init call so that later ShowUI calls do not add the same click handlers
        /// again; without it, each open would stack one more handler and a click would run its
        /// action several times.
        /// </summary>
        public bool _isInit;

        public void Init()
        {
            if (_isInit) return;
            _isInit = true;
            // The null-conditional skips any button left unassigned in the inspector instead of
            // throwing.
            _saveButton?.onClick.AddListener(() => CommonUIManager.Instance.ShowSaveUI());
            _optionButton?.onClick.AddListener(OnOptionButtonClick);
            _goTitleButton?.onClick.AddListener(OnGoTitleButtonClick);
        }

        public void ShowUI()
        {
            Init();
            OpenUI().Forget();
        }

        /// <summary>
        /// No animation here: the task is already complete, so awaiting callers continue in the
        /// same frame.
        /// </summary>
        public override UniTask OpenUI()
        {
            gameObject.SetActive(true);
            return UniTask.CompletedTask;
        }

        public override UniTask CloseUI()
        {
            gameObject.SetActive(false);
            return UniTask.CompletedTask;
        }

        /// <summary>
        /// Fire-and-forget close; the menu is inactive as soon as CloseUI returns.
        /// </summary>
        public override void OnCloseRequest() => CloseUI().Forget();
        
        public async UniTask ApplyLocalizeData()
        {
            // The font is awaited before the texts are set, so the localized strings are drawn
            // with the matching font.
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
            GoTitle().Forget();
        }

        // Leaves the play scene: the back-to-title callbacks (SaveManager.OnBackToTitle) run, then the title loads
        public async UniTask GoTitle()
        {
            // The menu is hidden before the back-to-title subscribers run, and the title scene
            // loads only after they return; with no subscribers the null check skips the invoke.
            await CloseUI();
            DelegateManager.BackToTitle?.Invoke();
            await SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.TITLE_SCENE);
        }

        /// <summary>
        /// Resolves the UI system from the root scope container and shows the skill window by its
        /// UIName; being async void, it returns to the click handler at the first await and the
        /// caller cannot await or catch its result.
        /// </summary>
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
