/*
 * Map spot whose Interactable setter also refreshes the hotel work bubble.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class HotelMapSpot : MapSpot
    {
        [SerializeField] public InteractBubble _hotelWorkBubble;

        public override bool Interactable
        {
            get
            {
                return base.Interactable;
            }

            set
            {
                // The bubble shows as ready only while CanSetHotelMiniGames returns at least one
                // entry; this is re-checked on every set.
                base.Interactable = value;

                // Work ing?
                _hotelWorkBubble.DisplayReady(MiniGameManager.Instance.CanSetHotelMiniGames().Count > 0);
            }
        }
    }
}
