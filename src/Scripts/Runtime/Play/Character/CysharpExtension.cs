using System.Collections.Generic;
using Obmelia;
using Obmelia.PlayScene.Buff;

namespace CysharpExtension
{
    // Where a heroine stays in the house
    public enum CharacterSectorID { NoShow, LivingRoom, Kitchen, SecondFloor, SelfRoom }

    public static class RandomExtension
    {
        // true with the given chance in percent
        public static bool TryGetProbResult(float percent) => UnityEngine.Random.Range(0f, 100f) < percent;

        public static IEnumerable<T> Return<T>(this T value) { yield return value; }
    }

    // The extra heroine actions (gifts, talks) per day that the learned skills give
    public class AbilityManager
    {
        public static AbilityManager Instance { get; } = new();

        public int GiftCountAdditionOf(CharacterID characterID) => BuffManager.Instance.Value(BuffID.HeroineMaxGiftCount);
        public int TalkCountAdditionOf(CharacterID characterID) => 0;
    }
}
