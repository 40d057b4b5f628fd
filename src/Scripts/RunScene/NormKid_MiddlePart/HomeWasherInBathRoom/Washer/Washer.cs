/*
 * Switches the washer between its dirty and clean visuals. Init links the dirty half, then
 * subscribes to two sources. A DirtyWasher notification on MiniGameManager._observer marks the
 * washer dirty. The cleared event for DirtyWasher marks it cleaned. Show picks the visual from
 * _cleaned, and Hide hides both.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Home.BathRoom
{
    public partial class Washer : SpotObject, IInitializable, ISubscriber, ITimelyRefresh
    {
        [SerializeField] public NormalWasher _normalWasher;
        [SerializeField] public DirtyWasher _dirtyWasher;

        /// <summary>
        /// Starts false, so Show displays the dirty washer until a DirtyWasher clear is received.
        /// </summary>
        private bool _cleaned;

        /// <summary>
        /// Comes from whether the dirty object is active, not from _cleaned, so it is false while
        /// the washer is hidden.
        /// </summary>
        public bool NeedClean => _dirtyWasher.gameObject.activeSelf;

        public bool IsUsingWasher => false;

        #region Properties

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
            }
        }

        #endregion

        public void Init()
        {
            _dirtyWasher.Init(this);

            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            MiniGameManager._observer.Subscribe(MiniGameID.DirtyWasher, miniGameID =>
            {
                _cleaned = false;
                _normalWasher.Hide();
                _dirtyWasher.Show();
            });
            // Unity's overloaded comparison makes this != null false once the Washer is destroyed,
            // so the handler then does nothing. Other mini-game IDs are ignored.
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(id => { if (this != null && id == MiniGameID.DirtyWasher) { _cleaned = true; _dirtyWasher.Hide(); _normalWasher.Show(); } });
        }

        public override void Show()
        {
            if (_cleaned)
                _normalWasher.Show();
            else
                _dirtyWasher.Show();
        }

        public override void Hide()
        {
            _normalWasher.Hide();
            _dirtyWasher.Hide();
        }

        #region TimelyRefresh

        public void RefreshTimely()
        {
        }

        #endregion
    }
}
