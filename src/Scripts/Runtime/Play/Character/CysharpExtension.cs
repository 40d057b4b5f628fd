using System.Collections.Generic;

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
}
