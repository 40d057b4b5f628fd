/*
 * Lists the map spots the spot manager can report, from the home's rooms and chores to town,
 * forest and hotel places, followed by the beach and a few later spots. Members are numbered by
 * their position, so inserting or reordering one changes the number of every member after it. That
 * matters wherever a spot is stored or compared as an int.
 */
namespace Obmelia
{
    public enum SpotID
    {
        None, Player, Home, Home_Outside, Home_LivingRoom, Home_LivingRoom_Duster, Home_LivingRoom_Mopping, Home_LivingRoom_TV,
        Home_LivingRoom_Vacuum, Home_Kitchen, Home_Kitchen_Cockroach, Home_Kitchen_Cooking, Home_Kitchen_Mopping, Home_Kitchen_WashingDish, Home_BathRoom, Home_BathRoom_Washer,
        Home_Shower, Home_Toilet, Home_SecondFloor, Home_SecondFloor_Duster, Home_SecondFloor_Mopping, Home_AsamiRoom, Home_MioRoom, Home_MioRoom_Sleep,
        Home_Takanes_Room, Home_Takanes_Bedroom_Bed, Home_Sleep, House, LivingAreaSpot, LivingRoomSpot, LivingRoom_Idle, MioHome,
        Takane_Sleep, Yume_Asami, Boat_Asami, Canal, Clam, Collectable_MissionObject_Ship, Collectable_MissionObject_Sunlight, CrossroadsToZoo,
        CrossroadsToZoo_Bottom, DetailedFuseBox3, EventGarbage, Farm, Forsythia_2, Galaxy, Game, HotelBossRoom,
        HotelFrontDesk, HotelParkingLot, IroJintenji, J1, J2, J3, J4, J5,
        J6, J7, J8, J9, J10, J11, J12, J13,
        J14, J15, LakeToWood_Bottom, LakeToWood_Up, Lakeside, MineralCave_CoveredObstacle, MineralCave_Well_SecretPassages, Mission_Borrow_Money,
        ObmeliaHill_CableCar2, ObmeliaShrine_Entrance, Office, Pot, Prison, Rabbit_Find, Rabbit_Food, Shrine,
        Spot_Julia, Squid, The_Old_Tree_Wraith_mischief, UeharaGarden_Entrance, Village_10, Yoshiko_Idle, Yoshiko_Inori, bookstore,
        cafe, deep_forest_sanctuary, deep_forest_sanctuary_2, deep_forest_sanctuary_3, depths_of_the_forest, duck, forest_rest, forest_rest_the_deep,
        hate_forest, hate_forest_2, heart_of_hate, hospital, hotel, juniper, spring, store_hospital,
        store_townHotel, taoist, taoistTemple, taoist_critique, the_old_tree_messy, the_old_tree_wraith_tranquility, thick_fog, think_head,
        town_hospital, town_hotel, town_stop, town_stop_2, Hotel, Max,
        /// <summary>
        /// Beach, LightHouse and ConvenienceStore come after Max, so a loop or bound that stops at
        /// Max does not reach them.
        /// </summary>
        Beach, LightHouse, ConvenienceStore,
    }
}
