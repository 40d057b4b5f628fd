/*
 * Switches the kitchen refrigerator between a normal view and an opened view depending on whether
 * the MsRefrigerator mini game still needs doing. Init links the opened view back to this object
 * and hides it. Show runs again on that game's cleared event and on each timely refresh, and
 * activates one view; the Interactable setter routes the flag to whichever view is in use.
 */
using Obmelia.GameSystem;
using Obmelia.PlayScene.Home.MiniGame;
using UnityEngine;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class Refrigerator : SpotObject, IInitializable, ISubscriber, ITimelyRefresh
    {
        [SerializeField] public NormalRefrigerator _normalRefrigerator;
        [SerializeField] public OpenedRefrigerator _openedRefrigerator;

        public bool NeedClean => !(Save.HomeMiniGame.IsGameCleared(MiniGameID.MsRefrigerator) && B.GetPercentage(Percentage));

        // A cleared chore stays done with this chance (percent)
        public const int Percentage = 100;
        public (TimeID time, int day) cc => (TimeManager.GlobalCurrentTime, TimeManager.Instance.CurrentDay);
        public bool N { get => _interactable; set => _interactable = value; }
        public bool VisibleKitchen => !NeedClean;
        public bool IsUsingRefrigerator => NeedClean;

        public override bool Interactable
        {
            get => N;
            set
            {
                N = value;

                _normalRefrigerator.gameObject.SetActive(VisibleKitchen);

                if (B.GetCurrentEventID() == GoEventID.KitchenClean) { value = false; }

                // When the refrigerator is in use, true enables the opened view and returns,
                // leaving the normal view as it was; false reaches both views. When it is not in
                // use, only the normal view receives the value. KitchenClean forces the routed
                // value to false, while N keeps the requested one.
                if (IsUsingRefrigerator) { _openedRefrigerator.Interactable = value; if (value) { return; } }

                _normalRefrigerator.Interactable = value;
            }
        }

        #region Core
        public void Init() { _openedRefrigerator.Init(this); _openedRefrigerator.Hide(); }

        public void SubscribeObserver()
        {
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(OnMiniGameCleared);
        }

        public void OnMiniGameCleared(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.MsRefrigerator) { return; }

            Show();
        }
        #endregion

        #region Show and Hide
        public override void Show()
        {
            if (IsUsingRefrigerator) { _openedRefrigerator.Show(); _normalRefrigerator.gameObject.SetActive(false); }
            else { _normalRefrigerator.Show(); _openedRefrigerator.Hide(); }
        }

        public override void Hide()
        {
            _openedRefrigerator.Hide();

            _normalRefrigerator.Hide();
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Running Show on each refresh lets the opened view switch between lit and dark sprites as
        /// the time changes.
        /// </summary>
        public void RefreshTimely()
        {
            Show();
        }
        #endregion
    }
}
