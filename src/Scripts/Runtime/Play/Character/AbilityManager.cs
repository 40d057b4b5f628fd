using Obmelia;
using Obmelia.PlayScene.Buff;

namespace CysharpExtension
{
    // The extra heroine actions (gifts, talks) per day that the learned skills give
    public class AbilityManager
    {
        public static AbilityManager Instance { get; } = new();

        public int GiftCountAdditionOf(CharacterID characterID) => BuffManager.Instance.Value(BuffID.HeroineMaxGiftCount);
        public int TalkCountAdditionOf(CharacterID characterID) => 0;
    }
}
