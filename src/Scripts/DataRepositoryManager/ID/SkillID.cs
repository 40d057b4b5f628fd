/*
 * Names the player's skills as plain enum values; each numbered family, such as Bait1 to Bait4 or
 * HouseWorkTimeIncrease1 to 5, sits side by side and takes consecutive numbers.
 */
namespace Obmelia
{
    // Skill1 is the root slot every skill tree starts from; the others are the skills of src/**/Skill
    public enum SkillID
    {
        /// <summary>
        /// Fishing is 0, the default of an unset field, and Skill1 is 4.
        /// </summary>
        Fishing, Runner1, Runner2, Runner3, Skill1, Talk1, Talk2, Talk3,
        Bait1, Bait2, Bait3, Bait4, Bedding1, Bedding2, Bedding3, Bedding4, Dexterity1, Dexterity2, Dexterity3, EffectiveNap, HealthyBody,
        Hotelier1, Hotelier2, Hotelier3, HouseWorkGoldIncrease1, HouseWorkGoldIncrease2, HouseWorkGoldIncrease3,
        HouseWorkTimeIncrease1, HouseWorkTimeIncrease2, HouseWorkTimeIncrease3, HouseWorkTimeIncrease4, HouseWorkTimeIncrease5,
        IncreaseAllHeroineFavor1, IncreaseAllHeroineFavor2, IncreaseAllHeroineFavor3, IncreaseAsamiFavor1, IncreaseMioFavor1, IncreaseTakaneFavor1,
        Invest1, Invest2, Invest3, Invest4, IrochiRadar1, IrochiRadar2, IrochiRadar3, NoHouseWorkAsamiRoom, NoHouseWorkPlayerRoom, NoHouseWorkSecondFloor,
        PresentPower, PresentTwice, PushUp1, PushUp2, PushUp3, UnlockDiamondFish, UnlockFishingSkill, UnlockIrochi, UnlockSeaFishing, UnlockSilverFish,
    }
}
