/*
 * Drives the hotel elevator panel's floor choice. ReDraw moves the world's sector to a floor the
 * panel has an arrow for, unlocks input, fills the floor items and opens the panel. OnClick locks
 * the panel and moves to the chosen floor. Close locks the panel before fading it out and
 * deactivating it. _isLocked refuses clicks while a move or close is under way.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Hotel;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class HotelElevatorSelectUI
    {
        [SerializeField] public Hotel.Hotel _hotel;

        // The floor the elevator stands at, and whether floor clicks are refused (while it moves)
        public SectorID _currentSectorID;
        public bool _isLocked;

        // A floor the story has not opened yet is hidden and can't be chosen
        public bool CanMoveTo(SectorID sectorID) => _hotel._sectors.TryGetValue(sectorID, out var sector) && sector.CanMoveSectorIn();

        /// <summary>
        /// This is just the negation of CanMoveTo, so a floor missing from _sectors also counts.
        /// </summary>
        public bool HasScenario(SectorID sectorID) => !CanMoveTo(sectorID);

        public void SetIsLocked(bool isLocked) => _isLocked = isLocked;

        public void Lock()
        {
            _isLocked = true;
            // Unlike SetIsLocked, Lock also stops the canvas group from catching clicks.
            _canvasGroup.blocksRaycasts = false;
        }

        public void OnClick(AdvButton item, SectorID sectorID)
        {
            if (_isLocked)
            {
                Debug.Log($"[Elevator] {sectorID}: the elevator is moving");
                return;
            }
            Debug.Log($"[Elevator] {_currentSectorID} -> {sectorID}");
            // The lock goes on before SelectSector, so a second click during the move is refused.
            _isLocked = true;
            SelectSector(sectorID);
        }

        public void ApplyLocalizeData()
        {
            foreach (var pair in _listSectorItems) pair.Value.Init(_hotel.GetSectorName((int)pair.Key));
        }

        // Lays the floors out for the elevator's current floor and opens the panel
        public async UniTask ReDraw()
        {
            var world = PlayDataManager.Instance.World;
            // A saved sector without an arrow item falls back to the first arrow key, and that key
            // is written back to the world data.
            if (!_arrowSectorItems.ContainsKey(world.Sector)) world.Sector = _arrowSectorItems.Keys.First();
            _currentSectorID = world.Sector;
            _isLocked = false;
            _canvasGroup.blocksRaycasts = true;

            foreach (var pair in _arrowSectorItems) pair.Value.Init(this, pair.Key, _hotel._sectors[pair.Key].Floor);
            foreach (var pair in _listSectorItems) pair.Value.Init(this, pair.Key, _hotel._sectors[pair.Key].Floor);
            ApplyLocalizeData();

            if (gameObject.activeInHierarchy) await OpenUI();
        }

        public void Close()
        {
            _isLocked = true;
            CloseUI().ContinueWith(() => gameObject.SetActive(false)).Forget();
        }
    }
}
