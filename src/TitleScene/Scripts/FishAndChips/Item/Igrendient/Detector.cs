/*
 * An ingredient for SquidPorridge, typed as Cook. Its Name and Description return identifier-style
 * strings rather than Korean text.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 식칼
    /// </summary>
    public class Detector : ItemBase
    {
        public override string Name => "ITEM_Detector";
        public override string Description => "ITEM_Detector_DESCRIPTION";
        public override ItemType ItemType => ItemType.Cook;
        public override string IconName => "Detector";
    }
}
