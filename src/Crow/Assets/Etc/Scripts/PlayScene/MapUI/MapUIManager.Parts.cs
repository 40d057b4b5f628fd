using UnityEngine;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    public partial class MapUIManager : IInitializable, ISubscriber, IPlayDataApply, ILocalizable
    {
        // The spot markers on the town map; clicking one enters its spot.
        [SerializeField] public SerializedDictionary<SpotID, MovePoint> _spotMarkers = new();

        public void SubscribeObserver()
        {
            // the map closes once a spot is entered
            SpotManager.Instance._onSpotEnter.Subscribe(_ => HideMapUI());
            // Without a TimeManager the markers are set up only by direct ApplyPlayData calls;
            // with one, every change of the global clock sets them up again.
            if (TimeManager.Instance != null) TimeManager.Instance.Observe(TimeManager.Clock.Global, _ => ApplyPlayData());
        }

        // Map spot markers read the play data (visited spots, time of day) and send their clicks here.
        public void ApplyPlayData()
        {
            foreach (var (spotID, marker) in _spotMarkers)
            {
                // Plain MovePoint markers keep their own click handling; only MapSpot markers are
                // initialised and routed to EnterSpot.
                if (marker is not MapSpot mapSpot) continue;
                mapSpot.Init(spotID);
                // Each iteration captures its own spotID, so every marker enters its own spot;
                // assigning replaces the handler, so re-applying never stacks clicks.
                mapSpot._action = () => EnterSpot(spotID);
            }
        }

        // The markers' names in the current language (MovePoint._nameKey)
        public async UniTask ApplyLocalizeData()
        {
            foreach (var marker in _spotMarkers.Values) await marker.ApplyLocalizeData();
        }

        // A spot chosen on the map: entered when the map marker and the spot allow it, else the reason is shown.
        // The spot the player is in only closes the map (SpotManager.Enter would send a re-chosen spot to SpotID.Office, no spot of this game).
        public void EnterSpot(SpotID spotID)
        {
            var spots = SpotManager.Instance;
            if (spotID == spots.CurrentSpot)
            {
                HideMapUI();
                return;
            }
            // A MapSpot marker's own refusal wins; a spot with no marker or a plain one falls back
            // to SpotManager's check.
            var reason = _spotMarkers.TryGetValue(spotID, out var marker) && marker is MapSpot { CanEnter: false } mapSpot
                ? mapSpot.CannotEnterReason
                : spots.CanEnter(spotID) ? null : spots.CannotEnterReason(spotID);
            if (reason != null)
            {
                PopupManager.Instance.ShowAlertPopup(spots.Name(spotID), reason).Forget();
                return;
            }
            // marker is null for a spot missing from the table, so the type test also guards the
            // call.
            if (marker is MapSpot) marker.Highlight();
            spots.Enter(spotID);
        }

        // Red dot on a spot marker (a mission or event waits there).
        public void SetAlarm(SpotID spotID, bool isActive)
        {
            if (!_spotMarkers.TryGetValue(spotID, out var marker)) return;
            if (marker is MapSpot mapSpot) mapSpot.SetAlarm(isActive);
            else if (marker._alert != null) marker._alert.SetActive(isActive);
        }
    }
}
