/*
 * Names the mini-games as plain enum values; each member's number is its position in the list.
 */
namespace Obmelia
{
    public enum MiniGameID
    {
        /// <summary>
        /// None, NullID and Undefined are distinct values 0, 1 and 2; an unset field holds None.
        /// </summary>
        None, NullID, Undefined, Alcohol, AsamiFake2DanmakuGame, AsamiFakeDanmakuGame, AsamiRoomGalaxyStar, AsamiRoomRedDot__CleanFoxPlush,
        AsamiRoomRedDot__FixAsamiBed, AsamiRoomSpaceShip, Asami_NemuriKoro, Bean, BedCleaning, Butterfly, ChildDeathMark, Clean,
        ConnectBioelectricityPump, DirtyWasher, DishesSorting, Dust, ExMiniGame, Exposition, Fake2Phase3, FixTV, FillingWater,
        GAME_SPAGHETTI, Glue, Hammer, HomeFillThePantyPan, HotelPool_Beach, HotelPool_Sun, HotelRoom_Table, LivingRoomDirtyFloor,
        LivingRoomFan, MINI_DISH_WASHING, MINI_NORMAL_PAN, MINI_PAN, MINI_PAN_GAS_OFF, Maintenance, Minigame_BigClean, MsDishWashing,
        MsRefrigerator, MsTableCleaning, MsWashingFaceAndBrushingTeeth, PostersCoverScreen, Room1Release, RoomA2AnswerThePhone, Sawako_FurikoshiSatoru, Spider,
        TV, Table, TonkMinigame, UnidentifiedBloodFromDoor,
        HotelLobby_Carrier, PlayerRoomPuzzle,
        HotelKitchen_DishWasher,
        HotelLobby_Elevator, AsamiRoomRedDot__FixLaptop,
        SetPoolEnvironment,
        HotelWarehouse_Clean, HotelWarehouse_Bulb, HotelStaffRoom_CoffeeCapsule,
        /// <summary>
        /// Appending new members after TakaneRoom_HangFrame keeps every existing number; inserting
        /// one above shifts all that follow.
        /// </summary>
        TakaneRoom_HangFrame,
    }
}
