using Sinari.UI;
using UnityEngine;

namespace Obmelia.PlayScene.Ride
{
    // A figure's own copy of the action table (what each character does at each spot), with the data version it was taken from
    public class LocationData : MonoBehaviour
    {
        public class Record
        {
            public int BasicDataVersion;
            public bool IsStopped;
            public SinariEnums.ActionState[] ActionStateArray = new SinariEnums.ActionState[BasicData.SpotSlots * BasicData.SaveCharacterID.Length];
        }

        public Record Self = new();
    }
}
