namespace Obmelia.PlayScene.Mission.Deliver
{
    // Chance meetings of the story
    public static class RandomAction
    {
        // Haruko is met on the beach in the first treasure chain
        public static bool MeetHaruko => MissionManager.Instance.HasFinished(MissionID.Treasure_Meet_Haruko);
    }
}
