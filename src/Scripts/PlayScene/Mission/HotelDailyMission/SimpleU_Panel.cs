using System;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.GUI.Panel.Simple
{
    // A yes/no question: Q is the yes button, A the no button; each runs its click action, then its next action. A question
    // answered no stays waiting for its yes: whoever asked it can ask again (Reopen)
    public class SimpleU_Panel : MonoBehaviour
    {
        public bool IsWaiting { get; private set; }

        [SerializeField] public Text _text;
        [SerializeField] public Button _qButton;
        [SerializeField] public Button _aButton;

        public void SetData(string text, Action onClickQ, Action nextQ, Action onClickA, Action nextA)
        {
            if (_text != null) _text.text = text;
            Bind(_qButton, onClickQ, nextQ);
            Bind(_aButton, onClickA, nextA);
            IsWaiting = true;
            gameObject.SetActive(true);
        }

        public void Reopen() => gameObject.SetActive(true);

        void Bind(Button button, Action onClick, Action next)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                Close();
                if (button == _qButton) IsWaiting = false;
                onClick?.Invoke();
                next?.Invoke();
            });
        }

        public void Close() => gameObject.SetActive(false);
    }
}
