namespace Obmelia.PlayScene.LightHouse.UI
{
    // Whether the lighthouse can be visited
    public enum LightHousePhase
    {
        Inactive,
        Active,
    }
}
