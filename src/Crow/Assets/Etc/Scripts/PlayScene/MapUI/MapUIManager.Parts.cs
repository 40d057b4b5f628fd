using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class MapUIManager : IInitializable, ISubscriber
    {
        // The spot markers on the town map; clicking one enters its spot.
        [SerializeField] public SerializedDictionary<SpotID, MovePoint> _spotMarkers = new();

        public void SubscribeObserver()
        {
            // the map closes once a spot is entered
            SpotManager.Instance._onSpotEnter.Subscribe(_ => HideMapUI());
        }

        // Red dot on a spot marker (a mission or event waits there).
        public void SetAlarm(SpotID spotID, bool isActive)
        {
            if (_spotMarkers.TryGetValue(spotID, out var marker) && marker._alert != null) marker._alert.SetActive(isActive);
        }
    }
}
