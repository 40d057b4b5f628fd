namespace Obmelia.PlayScene.Mission.Deliver
{
    // Spots an actor waits at (named as in SpotID)
    public enum GlobalSpotID
    {
        None, ObmeliaShrine_Entrance,
    }
}
