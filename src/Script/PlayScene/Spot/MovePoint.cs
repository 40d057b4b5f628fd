/*
 * Moves the player when a point is clicked, either through its collider's pointer events or
 * through its UI button. A click on an interactable point fires OnPointerClickEvent, then runs the
 * action set with SetOnClick, or MoveCharacter when none is set. The Interactable setter keeps the
 * collider, the button and the highlight in step. RefreshTimely shows an alert on spot exits whose
 * target spot cannot be entered.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // A clickable arrow/door that moves the player to another sector of the spot (or to another spot).
    public class MovePoint : MonoBehaviour, IShowable, ITimelyRefresh, ISubscriber, ILocalizable,
        IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpotID _targetSpot;
        /// <summary>
        /// A value of -1 means no sector target; 0 or more names a sector index for MoveSector or
        /// Shortcut.
        /// </summary>
        [SerializeField] public int _targetSector = -1;
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;
        [SerializeField] public Collider2D _collider;
        [SerializeField] public Button _button;
        [SerializeField] public GameObject _alert;
        [SerializeField] public MonoBehaviour _objectInArea;
        [SerializeField] public float _fadeDuration = 0.5f;
        [SerializeField] public Text _nameText;
        [SerializeField] public string _nameKey;

        /// <summary>
        /// Writing this field directly skips the collider, button and highlight updates done by the
        /// Interactable setter.
        /// </summary>
        public bool _interactable = true;
        public bool _show = true;
        [SerializeField] public MioHome.SectorRedirectionMemo _memo;
        public Action _action;
        public Action onPlayerEnter;
        public UnityEvent OnPointerClickEvent = new();
        public Sequence _sequence;

        public virtual bool Interactable
        {
            get => _interactable;
            set
            {
                // Turning a point off also unhighlights it, so a point disabled under the cursor
                // does not keep its highlight sprite.
                _interactable = value;
                if (_collider != null) _collider.enabled = value;
                if (_button != null) _button.interactable = value;
                if (!value) Unhighlight();
            }
        }

        public bool IsInteractable
        {
            get => Interactable;
            set => Interactable = value;
        }

        // The drawn part (sorting against the scene's objects uses its position).
        public Transform Body => _spriteRenderer != null ? _spriteRenderer.transform : transform;

        // Idle bob of the arrow; spots pause it while the player can't move.
        public Sequence Sequence => _sequence ??= DOTween.Sequence()
            .Append(transform.DOLocalMoveY(transform.localPosition.y + 0.1f, 0.6f))
            .SetLoops(-1, LoopType.Yoyo);

        /// <summary>
        /// Looked up through the parents on every read; null when no Home is above this object.
        /// </summary>
        public global::Obmelia.PlayScene.Home.Home Home => GetComponentInParent<global::Obmelia.PlayScene.Home.Home>();

        /// <summary>
        /// Null when the assigned component does not implement ITimelyRefresh.
        /// </summary>
        public ITimelyRefresh ObjectInArea => _objectInArea as ITimelyRefresh;

        public void Awake()
        {
            // The button passes null event data; OnPointerClick does not read it.
            if (_button != null) _button.onClick.AddListener(() => OnPointerClick(null));
        }

        /// <summary>
        /// Subscribing only computes the alert once.
        /// </summary>
        public virtual void SubscribeObserver() => RefreshTimely();

        public async UniTask ApplyLocalizeData()
        {
            if (_nameText != null && !string.IsNullOrEmpty(_nameKey)) _nameText.text = LocalizeManager.LocalizeText(_nameKey);
            await UniTask.CompletedTask;
        }

        public virtual void RefreshTimely()
        {
            // Example: with a target sector of -1 and a target spot that CanEnter rejects, the
            // alert shows. Sector moves and non-interactable points never show it.
            if (_alert != null) _alert.SetActive(_interactable && _targetSector < 0 && SpotManager.Instance != null
                && !SpotManager.Instance.CanEnter(_targetSpot));
        }

        public virtual void Show() => gameObject.SetActive(true);
        public virtual void Hide() => gameObject.SetActive(false);
        public void Enable() => Interactable = true;
        public void Disable() => Interactable = false;

        public virtual void Highlight()
        {
            if (_spriteRenderer != null && _highlightSprite != null) _spriteRenderer.sprite = _highlightSprite;
        }

        public virtual void Unhighlight()
        {
            if (_spriteRenderer != null && _normalSprite != null) _spriteRenderer.sprite = _normalSprite;
        }

        public Tween Fade(bool isShow)
        {
            if (isShow) gameObject.SetActive(true);
            // Fading in activates the object first so the fade is seen; fading out deactivates it
            // when the tween completes. _spriteRenderer must be set.
            return _spriteRenderer.DOFade(isShow ? 1f : 0f, _fadeDuration)
                .OnComplete(() => gameObject.SetActive(isShow));
        }

        public void SetOnClick(Action action) => _action = action;
        public int TargetID => _targetSector;
        public MovePoint Observable() => this;
        public void Register(Action action) => SetOnClick(action);
        // Walking through the point: it takes no clicks until its pulse is over
        public void StartMove() => Disable();
        /// <summary>
        /// Pairs with StartMove: the point is enabled again only when the punch completes.
        /// </summary>
        public Tween DOMove() => Body.DOPunchScale(Vector3.one * 0.1f, _fadeDuration).OnComplete(Enable);

        // Moves to the target: another sector of the current spot, or another spot; a point with no target spot
        // (a spot's way to town) opens the town map, where the player chooses the next spot.
        public async void MoveCharacter()
        {
            var spotManager = SpotManager.Instance;
            // The order of the checks matters. Example: target spot X with sector 2, while the
            // current spot is Y, reaches Shortcut(X, 2). With sector -1 and no target spot, the
            // map opens.
            if (_targetSector >= 0 && spotManager.CurrentSpot == _targetSpot)
                await spotManager.MoveSector(_targetSector);
            else if (_targetSector >= 0)
                await spotManager.Shortcut(_targetSpot, _targetSector);
            else if (_targetSpot == SpotID.None)
                MapUIManager.Instance.ShowMapUI();
            else
                spotManager.Enter(_targetSpot);
            // Runs after the awaited sector moves finish, but right after Enter or ShowMapUI,
            // which are not awaited.
            onPlayerEnter?.Invoke();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hovering highlights only interactable points; leaving always restores the normal
            // sprite.
            if (Interactable) Highlight();
        }

        public void OnPointerExit(PointerEventData eventData) => Unhighlight();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Non-interactable points ignore clicks from both the collider and the button.
            if (!Interactable) return;
            OnPointerClickEvent.Invoke();
            // A set action replaces the movement completely; OnPointerClickEvent has already fired
            // in either case.
            if (_action != null) _action();
            else MoveCharacter();
        }
    }
}
