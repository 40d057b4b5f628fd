namespace Obmelia.PlayScene.Mission.Deliver
{
    // Story facts the missions check
    public static class Production
    {
        // Rokki is met on the spring walk with the foxes
        public static bool MeetRokki => MissionManager.Instance.HasFinished(MissionID.Treasure_After_Meet_Kitsune);
    }
}
