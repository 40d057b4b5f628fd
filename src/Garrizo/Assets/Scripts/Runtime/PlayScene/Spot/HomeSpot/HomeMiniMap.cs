/*
 * Minimap for the home. Init gives each sector's button-down event a handler that moves the Home
 * to that sector's RoomID. SetInteractable enables or disables every sector together.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home
{
    public class HomeMiniMap : MonoBehaviour, IInitializable<Home>
    {
        [SerializeField] public GameObject _firstFloor;
        [SerializeField] public GameObject _secondFloor;

        [SerializeField] public SerializedDictionary<RoomID, MiniMapSector> _miniMapSectors;

        public Home _home;

        public void Init(Home home)
        {
            _home = home;
            foreach (var miniMapSector in _miniMapSectors)
            {
                // Each handler captures its own dictionary pair and ignores the event tuple.
                // Calling Init again adds a second handler per sector.
                miniMapSector.Value.OnBtnDown += tuple =>
                {
                    // The returned task is not awaited.
                    _home.MoveSector((int)miniMapSector.Key);
                };
            }
        }

        public void SetInteractable(bool interactable)
        {
            foreach (var miniMapSector in _miniMapSectors)
            {
                miniMapSector.Value.Interactable = interactable;
            }
        }

        public void UpdateMiniMap()
        {
        }
    }
}
