namespace Obmelia.PlayScene.UI
{
    // A spot object a mission can place: where, which object, and its sparkle (0: none)
    public class SpotObjectRecord
    {
        public SpotID SpotID;
        public int Sector;
        public int ObjectID;
        public int SpotObjectID;
        /// <summary>
        /// Keep 0 for an object that should not sparkle.
        /// </summary>
        public int ShiningController;
    }
}
