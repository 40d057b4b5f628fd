using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Beach
{
    // The beach's screen: one view at a time (the child named after it) and its message window
    public class BeachUI : MonoBehaviourSingleton<BeachUI>
    {
        public enum ViewType { Default, Update }

        public ViewType CurrentView { get; private set; }

        public void ShowUI(ViewType viewType)
        {
            CurrentView = viewType;
            foreach (ViewType view in Enum.GetValues(typeof(ViewType)))
                if (transform.Find(view.ToString()) is { } child) child.gameObject.SetActive(view == viewType);
        }

        public async UniTask OpenMessageWindow(string messageKey)
        {
            // Without a PopupManager nothing is shown; the popup has an empty title.
            if (PopupManager.Instance != null)
                await PopupManager.Instance.ShowAlertPopup(string.Empty, LocalizeManager.LocalizeText(messageKey));
        }
    }
}
