/*
 * Elevator cabin sector of the hotel, which the player cannot leave straight to the map spot. Its
 * set points are stored by SetPointID and handed out keyed by int. Entering runs the base Enter
 * first and, only when that succeeds, clears the hotel's after-move-spot flag, then shows and
 * redraws the floor-select UI; exiting hides that UI before the base Exit runs.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    // The inside of the elevator: entering it opens the floor choice; leaving it leaves the elevator at the chosen floor
    public class HotelElevator : HotelSector
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints = new();

        public override string Name => "Elevator";
        public override string Floor => "EV";
        public override bool IsCanExitToMapSpot => false;
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(pair => (int)pair.Key, pair => pair.Value);

        public override async UniTask<bool> Enter()
        {
            if (!await base.Enter()) return false;
            Hotel._isInitElevatorAfterMoveSpot = false;
            Hotel._hotelElevatorSelectUI.gameObject.SetActive(true);
            await Hotel._hotelElevatorSelectUI.ReDraw();
            return true;
        }

        public override async UniTask<bool> Exit()
        {
            // Writes the hotel's current sector into the world play data, unless that sector is
            // still the elevator itself.
            if (Hotel.CurrentSector != SectorID.Elevator) PlayDataManager.Instance.World.Sector = Hotel.CurrentSector;
            Hotel._hotelElevatorSelectUI.gameObject.SetActive(false);
            return await base.Exit();
        }
    }
}
