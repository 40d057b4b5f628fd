/*
 * Names the sectors of a spot; TreasureObject stores a sector as its int value, Main being 1.
 */
namespace Obmelia.PlayScene
{
    public enum SectorID
    {
        None, Main, Inside, Outside, Entrance, MainEntrance, Backyard, Lobby,
        Elevator, Stairs, BreadCounter, ReceiptCounter, BusStopSector, SideA, SideB,
        Room, StaffRoom, Pool, Kitchen, Warehouse, BossRoom,
    }
}
