/*
 * Map spot whose Interactable setter also updates the Crob bubble, which shows as ready only
 * during the Crob rotation.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class LightHouseMapSpot : MapSpot
    {
        [SerializeField] public InteractBubble _crobBubble;

        public override bool Interactable
        {
            get
            {
                return base.Interactable;
            }

            set
            {
                // The rotation is read again on each set, so the bubble follows the rotation
                // current at that moment.
                base.Interactable = value;

                // need Crob's store open rotation, display bubble
                _crobBubble.DisplayReady(IntegratedGameInfo.I.Rotation == IntegratedGameInfo.RotationType.Crob);
            }
        }
    }
}
