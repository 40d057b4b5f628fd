using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    public partial class Hotel : ISectorUIProvider, IWarmup
    {
        // Where the player was and is inside each spot of the hotel
        public class SectorData
        {
            /// <summary>
            /// Keyed by the hotel's SpotID. Hotel.Init adds the entries, and PrevSector and
            /// CurrentSector throw before that.
            /// </summary>
            public readonly Dictionary<SpotID, SectorID> PrevSpots = new();
            public readonly Dictionary<SpotID, SectorID> CurrentSpots = new();
        }

        public SectorData Data { get; } = new();

        // The hotel's screen parts its objects use: the heroine the player brings along
        public class UIParts
        {
            public GameObject _bringCharacter;
        }

        public UIParts HotelUI { get; } = new();

        // Sectors slide in from beside the hotel at this speed; the player may move again once one has arrived
        [SerializeField] public float _hotelMoveSpeed = 20f;
        [SerializeField] public float _sectorMoveDistance = 10f;
        public bool CanMove = true;
        public Direction NextCharacterRandomDirection = Direction.Right;

        public float HotelMoveSpeed => _hotelMoveSpeed;
        public float SectorMoveDistance => _sectorMoveDistance;
        /// <summary>
        /// Example: with a move distance of 10, this is 10 units to the right of the hotel.
        /// </summary>
        public Vector3 Position => transform.position + Vector3.right * _sectorMoveDistance;

        // Still the current spot (a move between the hotel's sectors, not a leave)
        public bool IsStaying => SpotManager.Instance != null && SpotManager.Instance.CurrentSpot == SpotID;

        /// <summary>
        /// A new dictionary on every read, with keys cast to int.
        /// </summary>
        public override IReadOnlyDictionary<int, Sector> Sectors => _sectors.ToDictionary(pair => (int)pair.Key, pair => (Sector)pair.Value);

        // The lobby is shown from Init, not entered: coming in from the map enters the current sector (its Enter refreshes it)
        public override bool EntersSectors => true;

        /// <summary>
        /// A sector not in _sectors yields the default SectorID.
        /// </summary>
        public SectorID GetSectorID(HotelSector sector) => _sectors.FirstOrDefault(pair => pair.Value == sector).Key;

        public void Warmup()
        {
            // The hotel is itself an ITimelyRefresh found among its children. It is skipped so
            // that RefreshTimely does not call itself. The Contains check keeps a repeated Warmup
            // from adding duplicates.
            foreach (var refresh in GetComponentsInChildren<ITimelyRefresh>(true))
                if (!ReferenceEquals(refresh, this) && !TimelyRefreshes.Contains(refresh)) TimelyRefreshes.Add(refresh);
        }
    }
}
