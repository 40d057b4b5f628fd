namespace Obmelia.PlayScene.UI
{
    // A mission property: the map layer the mission plays on
    public class MissionPropertyLayer
    {
        public int MapLayerIndex;
    }
}
