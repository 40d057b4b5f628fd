/*
 * Makes a pot spot that owns a normal child and a dry child. Init shows the normal one at full
 * scale, collapses the dry one to zero scale, passes itself to DryPot and subscribes to mini game
 * completion. Setting Interactable mirrors the value into DryPot's field, so hover and click on
 * the dry child follow the pot. Show can re-enable interaction from saved spot data, and Hide
 * forwards to both children.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public partial class Pot : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalPot _normalPot;

        [SerializeField] public DryPot _dryPot;

        /// <summary>
        /// True while the current mission's XXObjective is not yet completed.
        /// </summary>
        public bool CanWatering =>
            PublicDataModel.instance.UserData.CurrentMission.XXObjective.IsCompleted == false;

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                _dryPot._interactable = value;
            }
        }

        #region IInitializable

        public void Init()
        {
            _normalPot.transform.localScale = Vector3.one;
            _dryPot.transform.localScale = Vector3.zero;

            // Must follow the scale setup; DryPot.Init also puts the dry child into its normal
            // sprite with its bubble hidden.
            _dryPot.Init(this);

            SubscribeObserver();
        }

        #endregion

        #region ISubscriber

        public void SubscribeObserver()
        {
            this.AddObserver(OnCompletedMiniGameHnadler, EventKey.OnCompletedMiniGame);
        }

        #endregion

        public override void Show()
        {
            // Saved spot data can only turn interaction on here; a false entry leaves the current
            // state unchanged.
            if (PublicDataModel.instance.UserData.Home[RoomID.TakaneRoom].Spots[SpotID.Pot].Interactable)
            {
                _interactable = true;
                _dryPot._interactable = true;
            }

            _dryPot.Hide();
        }

        public override void Hide()
        {
            _normalPot.Hide();
            _dryPot.Hide();
        }

        #region Handler

        void OnCompletedMiniGameHnadler(MiniGameID miniGameID)
        {
            if (miniGameID == MiniGameID.Dust || miniGameID == MiniGameID.Spider || miniGameID == MiniGameID.Butterfly)
            {
                // Writes the field directly, so DryPot's own _interactable is not changed by this
                // handler.
                _interactable = false;
            }
        }

        #endregion
    }
}
