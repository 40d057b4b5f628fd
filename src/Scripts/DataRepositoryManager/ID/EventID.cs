/*
 * Names the story events; StoryManager takes an event as a raw uint and casts it to this enum, and
 * IDExtensions.Name builds its text key as EVENT_ plus the member name, so both a member's
 * position and its spelling are read by other code.
 */
namespace Obmelia
{
    public enum EventID
    {
        /// <summary>
        /// None is 0 and Asami1000 is 1, so a uint of 1 passed to StoryManager.CheckEventIDStarted
        /// asks for Asami1000's event data.
        /// </summary>
        None, Asami1000, EventAsamiNap, FIRST_LIGHTHOUSE_ENTER, FirstMeetYoshiko, HeroineCoupleEvent_ShioAndMio, HeroineFavorComplete, HotelHelpMain,
        HotelHelpMission, HotelHelplMission, HotelHelpProlog, InStation_A31, InStation_A32, InStation_A33, InStation_A34, InStation_A35,
        /// <summary>
        /// Example: JULIA_STARTED.Name() localizes the key EVENT_JULIA_STARTED.
        /// </summary>
        InStation_B31, Info_S11, IsCompleted_MioFindRabbit2, JULIA_JELLYFISH_TALK, JULIA_STARTED, MioKitchenBugMission_Trigger, Mission_Asami_Borrow_Money_Prev, Mission_Asami_Borrow_Money_Start,
        Mission_Asami_Borrow_Money_End, Mission_Asami_Clam_Chowder_Start, Mission_Asami_Clam_Chowder_End, Mission_Asami_Danmaku_Game_Prev, Mission_Asami_Danmaku_Game_Start, Mission_Asami_Danmaku_Game_End, Mission_Julia_Start, Mission_Julia_Start_End,
        Mission_Julia_Introduce_End, Mission_LightHouse_Cleaning_Start, Mission_Mio_Find_Rabbit_1, Mission_Mio_Find_Rabbit_2, Mission_Mio_Find_Rabbit_2_Complete, Mission_Mio_Find_Rabbit_3, Mission_Mio_Kitchen_Bug_Start, Mission_Mio_Kitchen_Bug_End,
        Mission_Mio_Rabbit_Food_Start, Mission_Mio_Rabbit_Food_Complete, Mission_Mio_SquidPorridge_Start, Mission_Mio_SquidPorridge_End, Mission_Takane_FishBowl_Start, Mission_Takane_Fishbowl_End, Mission_Takane_LivingRoomTV_Start, Mission_Takane_LivingRoomTV_End,
        Mission_Treasure_Fix_Ema, Mission_Treasure_Meet_Haruko, Mission_Treasure_Talk_About_Obmelia_Shrine, No_Item_For_Sister_Super_New_Home, ObmeliaMenu_C11, ObmeliaMenu_C11End, PlayerRoom1800, Sleeping_Normal,
        StoryTakane2, StoryTakaneFanFix, StoryTakaneFanFixFailed, StoryTakaneFavor50, Story_Julia_Introduce, TakaneNeedMackerelRiceMission_Start, TakaneNeedMackerelRiceMission_End, TakaneShowField,
        playerwish, Mio_Wish,
        StoryTakaneFavor100, StoryTakaneFavor130, StoryTakaneFavor160, TreasureEvent01_3, TreasureEvent01_4, TreasureEvent01_6, Takane_Wish, HeroineCoupleEvent_ShioAndTakane, DoBeachCleaning, DoShrineCleaning, DoLightHouseCleaning,
        Mission_Asami_Galaxy_Star_Start, Mission_Asami_Galaxy_Star_End, Mission_Asami_SpaceShip_Start, Mission_Asami_SpaceShip_End,
        TreasureEvent01_5, TreasureEvent02_1, TreasureEvent02_2, TreasureEvent02_3, TreasureEvent02_4,
        StoryTakaneYoga, YoshikoGiveRing,
        StoryAsamiFavor100, StoryAsamiBeer, EventAsamiSearch,
        TreasureEvent01_1, TreasureEvent01_2,
        StartInsectSprayGet,
        FIRST_BEACH_ENTER,
        /// <summary>
        /// Appending new members after the last one keeps every existing member's number, which the
        /// uint casts rely on; inserting one above shifts all below it.
        /// </summary>
        AsamiTalkEvent1, MioTalkEvent1, TakaneTalkEvent1,
    }
}
