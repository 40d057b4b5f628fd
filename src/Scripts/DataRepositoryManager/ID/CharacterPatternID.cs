/*
 * Names the character schedule patterns: a few standalone entries first, then each heroine's home
 * and mission patterns grouped by heroine.
 */
namespace Obmelia.PlayScene
{
    public enum CharacterPatternID
    {
        /// <summary>
        /// Normal is 0, the default of an unset pattern field; the other entries on this line stand
        /// apart from the per-heroine groups below.
        /// </summary>
        Normal, Takane_Sleep, Miko100, Danmaku1, Danmaku2, Danmaku3, TakaneNeedMackerelRiceMission_NormalMackerelRice,
        // the heroines' schedule patterns, named after their classes (<Heroine>Pattern_<Name>); Takane_Sleep and Normal are
        // Takane's Home_Sleep and Home_TakaneRoom
        Asami_Home_AsamiRoom, Asami_Home_BathRoom, Asami_Home_BathRoom_Washer, Asami_Home_Kitchen, Asami_Home_Kitchen_Mopping,
        Asami_Home_Kitchen_WashingDish, Asami_Home_LivingRoom, Asami_Home_LivingRoom_Vacuum, Asami_Home_SecondFloor,
        Asami_Home_SecondFloor_Duster, Asami_Home_Shower, Asami_Home_Sleep, Asami_Home_Toilet, Asami_Mission_Borrow_Money,
        Asami_Mission_Clam_Chowder, Asami_Mission_Galaxy_Star,
        /// <summary>
        /// Each heroine's group lists her Home patterns first and her Mission patterns after, and
        /// its members take consecutive numbers.
        /// </summary>
        Mio_Home_BathRoom, Mio_Home_BathRoom_Washer, Mio_Home_Kitchen, Mio_Home_Kitchen_WashingDish, Mio_Home_LivingRoom,
        Mio_Home_LivingRoom_Mopping, Mio_Home_LivingRoom_Vacuum, Mio_Home_MioRoom, Mio_Home_SecondFloor, Mio_Home_SecondFloor_Duster,
        Mio_Home_Shower, Mio_Home_Sleep, Mio_Home_Toilet, Mio_Mission_Find_Rabbit, Mio_Mission_KitchenBug, Mio_Mission_Rabbit_Food,
        Mio_Mission_Squid_Porridge,
        Takane_Home_BathRoom, Takane_Home_BathRoom_Washer, Takane_Home_Kitchen, Takane_Home_Kitchen_WashingDish, Takane_Home_LivingRoom,
        Takane_Home_LivingRoom_Duster, Takane_Home_LivingRoom_Vacuum, Takane_Home_SecondFloor, Takane_Home_SecondFloor_Mopping,
        Takane_Home_Shower, Takane_Home_Toilet, Takane_Mission_Cold, Takane_Mission_Cooking, Takane_Mission_Find_Ring,
        /// <summary>
        /// Appending new patterns after Takane_Mission_Watching_TV keeps the number of every
        /// existing pattern; inserting one above shifts all that follow.
        /// </summary>
        Takane_Mission_LivingRoom_FixTV, Takane_Mission_Watching_TV,
    }
}
