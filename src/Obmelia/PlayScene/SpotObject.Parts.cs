using System;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        // Raised when the player points at the object and when it leaves it.
        public event Action OnSelected;
        public event Action OnDeselected;
        /// <summary>
        /// Unlike the events, these callbacks receive the object itself.
        /// </summary>
        public Action<SpotObject> onInteractObject, onPointerEnterObject, onPointerExitObject;

        [SerializeField] public float _poppingDuration = 0.2f;
        [SerializeField] public float _highlightingDuration = 0.2f;
        public bool _isPopped, _isEntered;
        // How pressing the object's bubble is (0 = no bubble); sectors raise it when work waits there.
        public int _bubbleLevel;

        public Vector3 OriginalScale { get; set; } = Vector3.one;

        /// <summary>
        /// Usable only while the flag is set and the object is active in the hierarchy. The setter
        /// only sets the flag.
        /// </summary>
        public bool IsInteractable { get => Interactable && gameObject.activeInHierarchy; set => Interactable = value; }

        public void Select()
        {
            _isEntered = true;
            OnSelected?.Invoke();
            onPointerEnterObject?.Invoke(this);
        }

        public void Deselect()
        {
            _isEntered = false;
            OnDeselected?.Invoke();
            onPointerExitObject?.Invoke(this);
        }

        public virtual void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Pointing at the object only selects it while it is interactable.
            if (Interactable) Select();
        }

        public virtual void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Leaving deselects whenever the object was entered, even if it stopped being
            // interactable in the meantime, so _isEntered cannot stay stuck.
            if (_isEntered) Deselect();
        }

        public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (Interactable) onInteractObject?.Invoke(this);
        }

        // Switches the pointed-at highlight on or off.
        public virtual void Highlight()
        {
            if (_isEntered) Deselect();
            else Select();
        }

        public void UpgradeBubble() => _bubbleLevel++;

        /// <summary>
        /// Never below 0: lowering a level of 0 leaves it at 0.
        /// </summary>
        public void DegradeBubble() => _bubbleLevel = Math.Max(0, _bubbleLevel - 1);

        // The bubble pops while the object can be used and has something to show.
        public void RefreshStatus() => _isPopped = IsInteractable && _bubbleLevel > 0;

        // Back to rest: not pointed at, bubble down, original size.
        public void Idle()
        {
            _isPopped = false;
            _isEntered = false;
            // The scale goes back to OriginalScale, which is (1, 1, 1) unless it has been set.
            transform.localScale = OriginalScale;
        }

        // Puts the object in the state of the current time (its timely parts refreshed).
        public virtual void Init() => RefreshTimely();

        public bool _isRefreshing;

        // Refreshes the object's own timely part and those of its children (re-entry from the object's own interface stops here).
        public void RefreshTimely()
        {
            // The flag is reset in finally, so a refresh that throws does not block later
            // refreshes.
            if (_isRefreshing) return;
            _isRefreshing = true;
            try
            {
                // "true" includes inactive children, so hidden parts are refreshed too.
                foreach (var refresh in GetComponentsInChildren<ITimelyRefresh>(true)) refresh.RefreshTimely();
            }
            finally { _isRefreshing = false; }
        }
    }
}

namespace Obmelia.PlayScene
{
    public abstract partial class Sector
    {
        // Readies the sector's state table (kept per state ID).
        public virtual void Init() => _sectorState ??= new();
    }
}
