/*
 * Names the missions as single bits of a long, so one value can carry any set of them; None has
 * all bits clear.
 */
namespace Obmelia
{
    // Flags: a heroine's data can hold several running missions (CharacterManager tests them with &); long leaves room for 63 missions.
    [System.Flags]
    public enum MissionID : long
    {
        /// <summary>
        /// Example: Asami_Borrow_Money | Asami_Clam_Chowder is 32 | 64 = 96, and 96 &amp;
        /// Asami_Clam_Chowder is nonzero, so that mission counts as held.
        /// </summary>
        None = 0, A004 = 1L << 0, A011 = 1L << 1, A040 = 1L << 2, A041 = 1L << 3, AsamiDojo_PreTalk = 1L << 4, Asami_Borrow_Money = 1L << 5, Asami_Clam_Chowder = 1L << 6,
        Asami_Galaxy_Star = 1L << 7, Cook_To_Haruko = 1L << 8, FixTV = 1L << 9, HiyoriTakaneHousework = 1L << 10, Julia_Start = 1L << 11, LightHouseCleaning = 1L << 12, MegaMission_S07_1 = 1L << 13, Mio_Find_Rabbit_1 = 1L << 14,
        Mio_Find_Rabbit_2 = 1L << 15, Mio_Iru_Cooling = 1L << 16, Mio_Kitchen_Bug = 1L << 17, Mio_Rabbit_Food = 1L << 18, Mio_Squid_Porridge = 1L << 19, Mission_5 = 1L << 20, TakaneHousework = 1L << 21, Takane_Find_Ring = 1L << 22,
        Takane_LivingRoomTV = 1L << 23, Takane_LivingRoom_TV = 1L << 24, Takane_Mackerel_Rice = 1L << 25, Treasure_Fix_Ema = 1L << 26,
        /// <summary>
        /// Bits 31 and up need the 1L literal, since a plain int 1 &lt;&lt; 32 wraps back to 1;
        /// Julia_Introduce takes bit 40 here while bits 33 to 38 follow below, leaving 39 and 41 to
        /// 49 unused, and a new member needs a bit no other member holds.
        /// </summary>
        Treasure_Start = 1L << 27, Treasure_Meet_Haruko = 1L << 28, Treasure_Talk_About_Obmelia_Shrine = 1L << 29, Treasure_Noti_End_1 = 1L << 30, Asami_Danmaku_Game = 1L << 31, Takane_Fish_Bowl = 1L << 32, Julia_Introduce = 1L << 40,
        Treasure_First_Enter_Obmelia_Shrine = 1L << 33, Treasure_Clean_Shrine = 1L << 34, Treasure_After_Fix_Ema = 1L << 35, Treasure_After_Meet_Kitsune = 1L << 36, Treasure_After_Pick_Wood_Fox = 1L << 37, Treasure_Cook_To_Haruko = 1L << 38,
        Hotel_Help = 1L << 50, Hotel_Daily_Help = 1L << 51,
    }
}
