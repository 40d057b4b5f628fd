namespace Obmelia.PlayScene.Hotel
{
    public partial class Hotel
    {
        // Leaves the hotel for the town (the lobby's street door); a mini-game to play on arrival is not kept here
        public void Scene(SceneID sceneID, MiniGameID miniGameID)
        {
            if (sceneID == SceneID.Street && SpotManager.Instance.CanExit(SpotID.Hotel)) SpotManager.Instance.Exit();
        }
    }
}
