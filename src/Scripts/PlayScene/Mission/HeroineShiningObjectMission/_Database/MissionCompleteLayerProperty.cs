namespace Obmelia.PlayScene.UI
{
    // The map layer completed missions are shown on
    public class MissionCompleteLayerProperty
    {
        public static readonly MissionCompleteLayerProperty ctx = new();
        public MissionPropertyLayer Data = new();
    }
}
