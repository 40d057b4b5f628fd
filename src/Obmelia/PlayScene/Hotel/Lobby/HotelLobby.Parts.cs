/*
 * Lobby lookups: the town entry point, the lobby's own transform for PlayAreaType.Lobby (null for
 * any other area), and whether a guest object was selected today.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public partial class HotelLobby
    {
        // Where the player comes in from town
        public MovePoint MovePoint => _townMovePoint;

        public Transform GetPlayArea(PlayAreaType areaType) => areaType == PlayAreaType.Lobby ? transform : null;

        public bool IsGuestToday(GameObject guest) => guest.TryGetComponent(out Intro.Guest g) && g.Data.IsTodaySelected;
    }
}
