using UnityEngine;

namespace Obmelia.PlayScene
{
    // A heroine's daily action stats: action points against her (buffable) max vitality, TV time and naps.
    public class HeroineAction : MonoBehaviour
    {
        public enum ExcuteWorkType { Normal, Mission }

        public const int DefaultMaxVitality = 100;

        public int _AP = DefaultMaxVitality;
        public int _maxVitalityBonus;
        public float TVTime;
        public int NapCount;

        public int MaxVitality => DefaultMaxVitality + _maxVitalityBonus;

        public void IncreaseVitality(int value) => _AP = Mathf.Min(_AP + value, MaxVitality + value);
        public void IncreaseMaxVitality(int value) => _maxVitalityBonus += value;
        public void ResetMaxVitality() => _maxVitalityBonus = 0;

        // One watching session: an hour, two when watching is her mission. Returns the total watched today.
        public float IncreaseTVTime(ExcuteWorkType type)
        {
            TVTime += type == ExcuteWorkType.Mission ? 2f : 1f;
            return TVTime;
        }

        public void IncreaseNap() => NapCount++;
    }
}
