using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // The speech/action bubble over a spot object: shows a message, pops in and out, and runs its action on click.
    public class InteractBubble : MonoBehaviour
    {
        public enum Position { LEFT, RIGHT, TOP, BOTTOM }

        [SerializeField] public Button _button;
        [SerializeField] public Text _text;
        [SerializeField] public float _popDuration = 0.2f;

        public Position _position = Position.TOP;
        public Action _onClick;
        public int ContentID;
        public Tween _tween;
        public global::Obmelia.PlayScene.Home.AsamiRoom.ConversationState ConversationState;

        public bool IsShown => gameObject.activeSelf;

        public void Awake()
        {
            if (_button != null) _button.onClick.AddListener(() => _onClick?.Invoke());
        }

        public void Init(string message, Position position, Action onClick)
        {
            SetText(message);
            _position = position;
            _onClick = onClick;
        }

        public void SetText(string message)
        {
            if (_text != null) _text.text = message;
        }

        public void ChangeMessage(string message) => SetText(message);

        public void Show()
        {
            _tween?.Kill();
            gameObject.SetActive(true);
            transform.localScale = Vector3.one;
        }

        public void Show(string message)
        {
            SetText(message);
            Show();
        }

        public void Hide()
        {
            if (!IsShown) return;
            _tween?.Kill();
            _tween = transform.DOScale(Vector3.zero, _popDuration).OnComplete(HideInstantly);
        }

        public void HideInstantly()
        {
            _tween?.Kill();
            gameObject.SetActive(false);
            transform.localScale = Vector3.one;
        }

        // Shown while the place is ready (e.g. work can start), hidden otherwise.
        public void DisplayReady(bool isReady)
        {
            if (isReady) Show();
            else HideInstantly();
        }

        // Replays the pop of a shown bubble so the player notices the change.
        public void SetTrigger()
        {
            if (!IsShown) return;
            _tween?.Kill();
            transform.localScale = Vector3.one;
            _tween = transform.DOPunchScale(Vector3.one * 0.2f, _popDuration);
        }

        public async UniTask EnterBird()
        {
            _tween?.Kill();
            gameObject.SetActive(true);
            transform.localScale = Vector3.zero;
            _tween = transform.DOScale(Vector3.one, _popDuration);
            await _tween.AsyncWaitForCompletion();
        }

        public async UniTask ExitBird()
        {
            if (!IsShown) return;
            _tween?.Kill();
            _tween = transform.DOScale(Vector3.zero, _popDuration);
            await _tween.AsyncWaitForCompletion();
            HideInstantly();
        }

        // Click feedback before the object's action; false when the bubble is not up (nothing to act on).
        public async UniTask<bool> Play()
        {
            if (!IsShown) return false;
            SetTrigger();
            await _tween.AsyncWaitForCompletion();
            return true;
        }
    }
}
