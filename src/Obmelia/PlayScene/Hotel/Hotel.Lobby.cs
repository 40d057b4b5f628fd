namespace Obmelia.PlayScene.Hotel
{
    public partial class Hotel
    {
        // The lobby's street elevator: down to the street, where the town map opens to choose where to go next
        public void Scene(SceneID sceneID, MiniGameID miniGameID)
        {
            // Only the street opens the map. Other scenes and miniGameID do nothing here.
            if (sceneID == SceneID.Street) MapUIManager.Instance.ShowMapUI();
        }
    }
}
