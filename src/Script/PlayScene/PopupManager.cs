using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Opens the play scene's popups (alerts, timed messages, dialogue popups) and keeps the stack of open ones.
    public class PopupManager : OdinSingleton<PopupManager>
    {
        [SerializeField] public Button1Popup _alertPopup;
        [SerializeField] public MessagePopup _messagePopup;

        public readonly Stack<ClosableUI> _openPopups = new();

        public static PopupManager I => Instance;

        public bool IsOpened => _openPopups.Count > 0;

        // Shows a one-button alert and waits until the player closes it.
        public async UniTask ShowAlertPopup(string title, string message)
        {
            Debug.LogWarning($"{title}: {message}");
            if (_alertPopup == null) return;
            _alertPopup.Init(new Button1PopupData($"{title}\n{message}", new ButtonData("OK")));
            _openPopups.Push(_alertPopup);
            await UniTask.WaitUntil(() => _alertPopup == null || !_alertPopup.IsOpened);
            ClosePopup(false);
        }

        // Shows a message that cannot be skipped for the given seconds; false when no message window exists.
        public async UniTask<bool> ShowAsyncNotSkipAble(string message, float seconds)
        {
            if (_messagePopup == null) return false;
            _messagePopup.Show(message, seconds);
            await UniTask.Delay(System.TimeSpan.FromSeconds(seconds * 3f));
            return true;
        }

        public async UniTask OpenPopup(DialogueData data) => await CommonUIManager.Instance.StartDialogue(data);

        public void ClosePopup(bool closeUI = true)
        {
            if (_openPopups.Count == 0) return;
            var popup = _openPopups.Pop();
            if (closeUI && popup != null && popup.IsOpened) popup.CloseUI().Forget();
        }

        // Closes every popup above the first one when several were opened at once.
        public void CheckMultiPopup()
        {
            while (_openPopups.Count > 1) ClosePopup();
        }
    }
}
