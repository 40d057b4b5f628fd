/*
 * Base for catchable items keyed by a FishID. The localized name and the default price are looked
 * up from that ID on every read. Icon names are built from the ID's text, and the sealed badge
 * name always equals it.
 */
namespace Obmelia.PlayScene.Item
{
    public abstract class FishItem : ItemBase
    {
        public abstract FishID FishID { get; }
        public override string Name => Surveillance.GameData.LocalizationData_fish.Translate(FishID);
        public override int Price => GameManager.Get<FishDataManager>().CommercialFishData.GetData(FishID).DefaultPrice;
        public override ItemType ItemType => ItemType.Fish;
        public override string IconName => FishID.ToString();
        public virtual string SilhouetteIconName => $"{FishID}Silhouette";

        public sealed override string BadgeName => FishID.ToString();
    }
}
