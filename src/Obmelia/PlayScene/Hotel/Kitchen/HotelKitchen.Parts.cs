/*
 * Extra kitchen-sector parts: the chore objects it can show, its sector objects taken from its
 * spot objects' GameObjects, and the localized reason given when entry is refused.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public partial class HotelKitchen
    {
        // The kitchen things an earlier chore brings out
        [SerializeField] public SpotObject _knife, _onion, _dirtyPot01, _dirtyPot02, _cloth;

        public override List<GameObject> GetSectorObjects() => _spotObjects.Select(spotObject => spotObject.gameObject).ToList();

        public string CannotEnterReason() => LocalizeManager.LocalizeText("HOTEL_KITCHEN_CLOSED");
    }
}
