namespace Obmelia.PlayScene.Mission.Deliver
{
    // The missions' map of the current play scene
    public class MapManager
    {
        public static MapManager instance => GameSystem.Instance.Maps;

        public readonly MissionMap map = new();
    }
}
