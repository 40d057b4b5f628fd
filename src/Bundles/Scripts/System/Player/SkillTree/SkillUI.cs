/*
 * Runs the skill window: the tab controller, the tree panel, the info panel, the gold display and
 * a fade animation. Init sets up both panels, and ApplyPlayData subscribes to gold changes. OpenUI
 * resets the window to the first tab, refreshes the trees and the gold text, hides the info panel
 * and fades in. CloseUI fades out and hides the window when that tween is killed. The fade-in and
 * the fade-out share _sequence, so starting one stops the other.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Gpm.Ui;
using UnityEngine;
using UnityEngine.UI;
using Task = System.Threading.Tasks.Task;
using TaskAwaiter = System.Runtime.CompilerServices.TaskAwaiter;

namespace Obmelia.PlayScene
{
    public partial class SkillUI : ClosableUI, IInitializable, IPlayDataApply, ILocalizable
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public TabController _tabController;
        [SerializeField] public Text _titleText;
        [SerializeField] public Text _goldText;
        [SerializeField] public Button _closeButton;
        [SerializeField] public Text _closeButtonText;

        [Space]
        [SerializeField] public SkillTreePanel _skillTreePanel;

        [SerializeField] public SkillInfoPanel _infoPanel;

        /// <summary>
        /// The running fade tween; RecoveryAlpha and the close button check it.
        /// </summary>
        public Sequence _sequence;

        #region Public Methods

        public void Init()
        {
            _skillTreePanel.Init(this);

            _infoPanel.Init(this);
        }
        
        public void ApplyPlayData()
        {
            // Each call adds another subscription, and nothing in this class removes it.
            GameDataManager.OnGoldChanged += OnGoldChanged;
            
            _skillTreePanel.ApplyPlayData();
        }

        public async UniTask ApplyLocalizeData()
        {
            await FontManager.ApplyFont(this);

            _titleText.text = LocalizeManager.LocalizeService.Get("Ui.SkillTitle.Text");
            _closeButtonText.text = LocalizeManager.LocalizeService.Get("Ui.Close.Text");

            await _skillTreePanel.ApplyLocalizeData();
        }

        public string TabName(SkillTabID tabID)
        {
            // The tab ID's name is placed inside the key: a value named X looks up "Ui.XTab.Text".
            return LocalizeManager.LocalizeService.Get($"Ui.{tabID}Tab.Text");
        }
        
        public override async UniTask OpenUI()
        {
            // Every open starts on "Tab0", whichever tab was open before.
            _tabController.OpenTab("Tab0", null);
            _skillTreePanel.Refresh();
            // The modify data is ignored by OnGoldChanged; a zero amount is passed only to redraw
            // the gold text.
            OnGoldChanged(new CostAmountModifyData(CurrencyType.Gold, 0));
            _infoPanel.gameObject.SetActive(false);

            _sequence = ShowSequence();

            // Completes when the fade-in finishes.
            await _sequence.AsyncWaitForCompletion();
        }
        
        public override async UniTask CloseUI()
        {
            _sequence = CloseSequence();

            await _sequence.AsyncWaitForCompletion();
        }
        
        public void ShowInfo(SkillSlot skillSlot)
        {
            // The panel is activated before it is filled, so its children are active while
            // Init(SkillSlot) sets their sprites.
            _infoPanel.gameObject.SetActive(true);

            _infoPanel?.Init(skillSlot);
        }
        
        public void Refresh()
        {
            _skillTreePanel.Refresh();
        }
        #endregion

        #region Private Methods

        private void TabControllerSelectEvent(Tab tab)
        {
            var tabButton = tab.transform.GetComponent<TabButton>();
            ShowInfo(_skillTreePanel._skillTrees[tabButton._skillTabID]._selectSlot);
        }

        private void OnCloseButtonClick()
        {
            // Clicks are ignored while a fade is running, so a close cannot restart mid-animation.
            if (_sequence.IsPlaying())
                return;
            
            CloseUI();
        }

        private void OnGoldChanged(CostAmountModifyData data)
        {
            // Updates are skipped while the window is closed; OpenUI redraws the text when it
            // opens.
            if (base._ui.IsOpened == false)
                return;
            
            // n0 groups digits: 1234567 gold shows as "1,234,567" in a comma-grouping culture.
            _goldText.text = String.Format($"{GameDataManager.UserData.Gold:n0}");
        }

        /// <summary>
        /// Fades from 0 to 1 over 0.15 seconds. DOTween also kills a finished sequence by default,
        /// so OnKill runs both on completion and when the fade is cut short, and either way alpha
        /// ends at 1.
        /// </summary>
        private Sequence ShowSequence()
        {
            var sequence = DOTween.Sequence();
            return sequence.Append(_canvasGroup.DOFade(1.0f, 0.15f).From(0.0f)
                    .SetEase(Ease.Linear))
                .OnKill(() =>
                {
                    RecoveryAlpha();
                });
        }

        private Sequence CloseSequence()
        {
            // Stops a fade-in that is still running and starts the fade-out from full alpha;
            // killing it runs the fade-in's OnKill, which only sets alpha to 1 again.
            RecoveryAlpha();
            
            var sequence = DOTween.Sequence();
            return sequence.Append(_canvasGroup.DOFade(0.0f, 0.15f)
                    .SetEase(Ease.Linear))
                .OnKill(() =>
                {
                    // The window is hidden when the fade-out finishes or is killed.
                    Hide();
                });
        }
        
        /// <summary>
        /// Only a sequence that is still playing is killed; alpha is forced to 1 in every case.
        /// </summary>
        private void RecoveryAlpha()
        {
            if (_sequence != null && _sequence.IsPlaying())
                _sequence.Kill();
            _canvasGroup.alpha = 1;
        }
        #endregion
    }
}
