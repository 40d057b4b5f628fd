using UnityEngine;

namespace Obmelia.PlayScene.Ride
{
    // The park's main UI: the map, or a game being played; the game's card table (Trump) keeps the marks it has set
    public class RidePark : MonoBehaviour
    {
        public enum RideMainUIUseState { Map, Game }

        public class TrumpTable { public readonly bool[] VolatileParam = new bool[32]; }

        public static RidePark Instance { get; private set; }

        public RideMainUIUseState RideMainUIState = RideMainUIUseState.Map;
        public readonly TrumpTable Trump = new();

        void Awake() => Instance = this;

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }
    }
}
