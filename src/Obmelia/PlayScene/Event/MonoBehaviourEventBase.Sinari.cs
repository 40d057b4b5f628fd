using System;
using System.Threading;
using Sinari.Audio;
using Sinari.UI;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The Sinari story events: the heroine's figure (first child of _character), the play overlay they hide,
    // the map with the figures' managers, the event's extra model (_newObject) and its sound player
    public abstract partial class MonoBehaviourEventBase
    {
        [SerializeField] public Transform _character;
        [SerializeField] public GameObject Overlay;
        [SerializeField] public GameObject Map;
        [SerializeField] public GameObject _newObject;
        [SerializeField] public SoundPlay _soundPlay;

        // mba_: cancels the waits of the event; mbb_: the player still walks about in the event's scene
        public CancellationTokenSource mba_ = new();
        public bool mbb_;

        // The places of the event's scene and the one the player stands on (PlayerSpotIndex: which of them it is)
        [SerializeField] public EventSpot[] TargetSpot = new EventSpot[0];
        [SerializeField] public EventSpot PlayerSpot;
        /// <summary>
        /// -1 means no place found yet. AnalyzePlayerSpot sets it or throws.
        /// </summary>
        public int PlayerSpotIndex = -1;

        // The player's place is decided: the walk through the event's scene ends
        public void PlayerSpotDecision() => mbb_ = false;

        // The player goes to the target place
        public void AnalyzePlayerSpot(EventSpot target, EventSpot player)
        {
            // Both the position and the logical Location move. The lookup below compares Location,
            // not position.
            player.transform.position = target.transform.position;
            player.Location = new SpotLocation { Spot = target.Location.Spot, Sector = target.Location.Sector };
            AnalyzePlayerSpot();
        }

        // Finds which place of the scene the player stands on
        public void AnalyzePlayerSpot()
        {
            // Matches by Location.SameAs and skips null places. A null PlayerSpot or no match
            // leaves -1, and the next line throws, so the player must stand on one of TargetSpot
            // first.
            PlayerSpotIndex = PlayerSpot == null ? -1 : Array.FindIndex(TargetSpot, s => s != null && s.Location.SameAs(PlayerSpot.Location));
            if (PlayerSpotIndex < 0) throw new InvalidOperationException($"{EventID}: the player stands on none of the event's places");
        }

        // The heroine walked to the place and idles there
        public void _IdlingAfterMove(EventSpot spot)
        {
            // The figure must be the first child of _character and carry EventCharacter. Otherwise
            // this throws.
            var figure = _character.GetChild(0).GetComponent<EventCharacter>();
            figure.PositionReset(spot, false, false, -1);
            // The figure's area follows the new spot, so its data agrees with where it now stands.
            figure.MetaData.Area = BasicData.SpotToAreaLoad(spot.Location.Spot);
        }
    }
}
