using System;

namespace Obmelia.PlayScene.Mission
{
    public static class ColdWaterFish
    {
        // The cold-water kind of a fish is its "2" variant (Mackerel -> Mackerel2); a fish without one stays itself
        public static FishID GetColdWaterFishID(this FishID fishID) => Enum.TryParse<FishID>($"{fishID}2", out var cold) ? cold : fishID;
    }
}
