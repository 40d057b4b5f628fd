namespace Obmelia.PlayScene.Mission.Deliver
{
    // The player's data the missions read: the items held and the story pages collected
    public class MissionPlayerData
    {
        public readonly ItemBag item = new();
        public readonly System.Collections.Generic.HashSet<StoryID> stories = new();
    }
}
