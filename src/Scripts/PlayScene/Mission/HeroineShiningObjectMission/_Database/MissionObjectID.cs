namespace Obmelia.PlayScene.UI
{
    // Objects the missions place on the map
    public enum MissionObjectID
    {
        None, BouquetStock, BucketStock, ChopsticksStock, RoseStud, Surprise, Arrival_Scene_Cart_1,
    }
}
