using Obmelia.PlayScene.Mission.Deliver;

namespace Obmelia.PlayScene
{
    public partial class ItemManager
    {
        /// <summary>
        /// The same singleton as Instance, under another name.
        /// </summary>
        public static ItemManager instance => Instance;

        // The player's items as the story missions count them
        public readonly ItemBag item = new();
    }
}
