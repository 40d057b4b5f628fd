/*
 * Names of the hotel's observer events: a sector's opening and closing, and the clear of each fix,
 * release, phone, warehouse and death-mark mini-game.
 */
namespace Obmelia.PlayScene.Hotel
{
    public enum ObserverEvent
    {
        OnInitSector, OnCloseSector, OnCompleteFrontDoorFixMiniGame, OnCompleteElevatorFixMiniGame,
        OnCompleteRoom1ReleaseMiniGame, OnCompleteRoom2ReleaseMiniGame, OnCompleteRoom3ReleaseMiniGame,
        OnCompleteRoomA2PhoneMiniGame, OnCompleteRoomA3PhoneMiniGame, OnCompleteRoomB3PhoneMiniGame, OnCompleteWarehouseMiniGame, OnCompletePeopleDeathMarkMiniGame,
    }
}
