/*
 * Names every item; IDExtensions turns a member's name into its text key ITEM_<name> and its
 * sprite path Images/Item/<name>, so renaming one changes both lookups, and DarkSquareBelt counts
 * the Detector member to tell whether the belt is active.
 */
namespace Obmelia
{
    // ulong: cooking keys its ingredient slots as item + (slot << 16)
    public enum ItemID : ulong
    {
        /// <summary>
        /// None, NONE, Null and Empty are four separate members with values 0 to 3; only None is
        /// the enum's default.
        /// </summary>
        None, NONE, Null, Empty, Apple, AquariumKey, Book_andBagH, Boots,
        CabbageA, ClamChowder, Coelacanth, Coelacanth2, CookingOil, Copper, CoupleRing, Daikon,
        /// <summary>
        /// Example: Detector.GetName() localizes ITEM_Detector and Detector.GetSprite() loads
        /// Images/Item/Detector.
        /// </summary>
        Detector, Diamond, EggPlant, EtcAmuletRock, EtcLoveChoco, EtcNecklace, FertilizerBig, FertilizerSmall,
        Fish, FishClam, Flounder, FriedFish, Gold, GreenHotPepper, ITEM_PANTAI_PURPLE_ICECREAM, Item_5020,
        LookClamLadyLook, MackerelRice, Meat, Mop, N0059, N0061, N0063_CHAR012, N0072_CHAR010,
        Necklace, Onion, Orange, PearlPupa, Potato, Radish, Rag, Ratatouille,
        Resin, Rice, Ruby, STGLight, S_5_0_02, S_5_0_04, Silver, Special_Wood_Piece,
        Spray, SprayBottle, Squid, SquidPorridge, SteamedRockfish, Twigs, Whistle, WoodFoxHead,
        WoodenArrow, WoodenStickBow, butterflyCircle,
        // items of the inventory (one per item class, same name)
        BlowFish, BlowFish2, Bluetang, Bluetang2, Can, CatFish, CatFish2, ClamChowderRecipe,
        ClownFish, ClownFish2, Crab, Eel, Eel2, Fasciatus, Fasciatus2, Flounder2,
        FlyingFish, FlyingFish2, FootballFish, FootballFish2, FriedFishRecipe, GoldBeads, GrowthStimulator, Hammerhead,
        Hammerhead2, HotelCostume, InsectSpray, LionFish, LionFish2, Mackerel, Mackerel2, MackerelRiceRecipe,
        Marlin, Marlin2, Moray, Moray2, Porgy, Porgy2, RatatouilleRecipe, RedOrb,
        RockFish, RockFish2, Salt, SeaShell, SeaUrchin, SealA, SealB, SealC,
        SealD, SealE, SealF, SealG, SealH, SoySauce, SpecialCoin, SpecialStoneA,
        SpecialStoneB, SpecialStoneC, SpecialStoneD, SpecialStoneE, SpecialWoodPiece, Squid2, SquidPorridgeRecipe, StaminaX,
        StaminaY, SteamedRockfishRecipe, Stingray, Stingray2, TakaneRing, TakaneTVDriver, TakaneTVLine, TeddyBear,
        Tomato, Tuna, Tuna2, WoodPiece, Zucchini,
        Item_028, // what the watermelon man waits for
        /// <summary>
        /// Max follows Item_028, so its value equals the count of members before it.
        /// </summary>
        Max,
    }
}
