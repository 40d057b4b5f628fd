namespace Obmelia.PlayScene.Beach.FishingSector
{
    // The indoor scenes a house interior can show.
    public enum HouseScene { FishingScene }
}
