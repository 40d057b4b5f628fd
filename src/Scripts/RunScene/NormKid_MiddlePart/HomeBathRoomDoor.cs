/*
 * Keeps the bathroom door as two halves, closed and opened. OpenTheDoor and CloseTheDoor always
 * show one half and hide the other. Init must run before any click, because each half calls back
 * into this object. Show does not restore the state left by clicks; RefreshTimely works the state
 * out again from the current time.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Home.BathRoom
{
    [AddComponentMenu("HomeBathRoomDoor")]
    public class Door : SpotObject, IInitializable, ITimelyRefresh
    {
        [SerializeField] public ClosedDoor _closedDoor;
        [SerializeField] public OpenedDoor _openedDoor;

        public bool _isOpened;
        public bool _interactable;

        /// <summary>
        /// Always false.
        /// </summary>
        public bool IsSomebodyInside => false;

        #region Properties

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;

                // Both halves are updated whichever one is visible, and each setter resets its
                // sprite to the normal one.
                _closedDoor.Interactable = value;
                _openedDoor.Interactable = value;
            }
        }

        #endregion

        public void Init()
        {
            _closedDoor.Init(this);
            _openedDoor.Init(this);
        }

        public override void Show()
        {
            RefreshTimely();
        }

        public override void Hide()
        {
            // Hides both halves, so no door is visible until Show runs again.
            _closedDoor.Hide();
            _openedDoor.Hide();
        }

        #region Door

        public void OpenTheDoor()
        {
            _closedDoor.Hide();
            _openedDoor.Show();
        }

        public void CloseTheDoor()
        {
            _closedDoor.Show();
            _openedDoor.Hide();
        }
        #endregion

        #region TimelyRefresh

        public void RefreshTimely()
        {
            // Only AM12_22 opens the door; every other TimeID closes it, for example PM15_21 gives
            // the closed door.
            if (MainGameManager.Instance.CurrentTime is TimeID.AM12_22)
            {
                OpenTheDoor();
            } else
            {
                CloseTheDoor();
            }
        }
        #endregion
    }
}
