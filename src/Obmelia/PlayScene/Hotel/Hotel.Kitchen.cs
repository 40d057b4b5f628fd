using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Hotel.Kitchen;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    public partial class Hotel
    {
        // The kitchen floor's parts: its chores, its cook, the floor the hotel stands at, the camera's point and the input blocker
        [SerializeField] public HotelPlanController _planController;
        [SerializeField] public FloorID _floorID;
        [SerializeField] public Transform _cameraMovePoint;
        [SerializeField] public GameObject _blocker;
        public Lazy<Actor3D> _santaActor3D => new(() => GetComponentInChildren<Actor3D>(true));

        // The second-floor sector (the kitchen) and its things
        public HotelKitchen _20Hotel => _sectors.Values.OfType<HotelKitchen>().FirstOrDefault();

        /// <summary>
        /// sectorID is a SectorID passed as an int. The move itself goes through SpotManager.
        /// </summary>
        public UniTask MoveTo(int sectorID) => SpotManager.Instance.MoveSector(sectorID);
    }
}
