namespace Obmelia.PlayScene.Mission.Reward
{
    // Names the story missions share: illustrations and the scenario labels of their talks
    public static class MissionConst
    {
        public const string Cook_To_Haruko_IllustName = "Cook_To_Haruko";
        public const string SkipPatternCookSafety1 = "CookSafety1";
        public const string SkipPatternCookSafety2 = "CookSafety2";
        public const string SkipPatternCookSafety3 = "CookSafety3";
    }
}
