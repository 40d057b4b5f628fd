/*
 * Names the cost kinds; GoldReward pays its value in Gold, which is 0.
 */
namespace Obmelia
{
    public enum CostID
    {
        Gold, Level, SP, Time, Attraction, Seed, AP, Vitality,
    }
}
