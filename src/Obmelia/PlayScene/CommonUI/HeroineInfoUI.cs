using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.CommonUI
{
    // Heroine info window (the bottom bar's heroine button): its panel holds the heroines' summaries (HeroineSummaryUI,
    // CommonUIManager._heroineSummaryUIs), shown with the current play data
    public class HeroineInfoUI : ClosableUI, ILocalizable
    {
        [SerializeField] public GameObject _mainPanel;

        /// <summary>
        /// Fire and forget. OpenUI and CloseUI finish at once.
        /// </summary>
        public void ShowUI() => OpenUI().Forget();

        public void HideUI() => CloseUI().Forget();

        public void Refresh() => CommonUIManager.Instance.UpdateSummaryUI();

        /// <summary>
        /// The object is activated before the panel, and the summaries are refreshed each time it
        /// opens.
        /// </summary>
        public override UniTask OpenUI()
        {
            gameObject.SetActive(true);
            _mainPanel.SetActive(true);
            Refresh();
            return UniTask.CompletedTask;
        }

        public override UniTask CloseUI()
        {
            // Panel and object go off in the reverse order of OpenUI.
            _mainPanel.SetActive(false);
            gameObject.SetActive(false);
            // the bottom bar hid itself when it opened this window
            if (CommonUIManager.Instance != null && CommonUIManager.Instance._bottomButtonUI != null) CommonUIManager.Instance._bottomButtonUI.Show();
            return UniTask.CompletedTask;
        }

        public override void OnCloseRequest() => HideUI();

        public UniTask ApplyLocalizeData()
        {
            // A closed window is refreshed when it next opens.
            if (gameObject.activeInHierarchy) Refresh();
            return UniTask.CompletedTask;
        }
    }
}
