namespace Obmelia.PlayScene
{
    // Where the player stands to use a spot object, its draw order among the sector's objects and its bubble's content
    [System.Serializable]
    public class SpotObjectData
    {
        public int CharacterPointID;
        public int DisplayPriority;
        public int BubbleContentID;
    }
}
