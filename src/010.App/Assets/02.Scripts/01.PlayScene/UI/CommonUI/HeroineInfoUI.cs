using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    // Heroine info window: the favour of each heroine, from the save data
    public class HeroineInfoUI : ClosableUI, ILocalizable
    {
        [SerializeField] public GameObject _mainPanel;
        [SerializeField] public SerializedDictionary<CharacterID, Text> _favorTexts = new();

        public void ShowUI() => OpenUI().Forget();

        public void HideUI() => CloseUI().Forget();

        public void Refresh()
        {
            foreach (var pair in _favorTexts)
                pair.Value.text = SaveManager.Instance.GetFavor(pair.Key).ToString();
        }

        public override UniTask OpenUI()
        {
            gameObject.SetActive(true);
            _mainPanel?.SetActive(true);
            Refresh();
            return UniTask.CompletedTask;
        }

        public override UniTask CloseUI()
        {
            _mainPanel?.SetActive(false);
            gameObject.SetActive(false);
            // the bottom bar hid itself when it opened this window
            if (CommonUIManager.Instance != null && CommonUIManager.Instance._bottomButtonUI != null) CommonUIManager.Instance._bottomButtonUI.Show();
            return UniTask.CompletedTask;
        }

        public override void OnCloseRequest() => HideUI();

        public UniTask ApplyLocalizeData()
        {
            if (gameObject.activeInHierarchy) Refresh();
            return UniTask.CompletedTask;
        }
    }
}
