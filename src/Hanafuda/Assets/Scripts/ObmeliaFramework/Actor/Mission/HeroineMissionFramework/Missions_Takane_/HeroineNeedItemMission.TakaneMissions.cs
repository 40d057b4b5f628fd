using System.Linq;

namespace Obmelia.PlayScene.Mission.HeroineNeedItemMission
{
    public abstract partial class HeroineNeedItemMission
    {
        // One of the patterns of the items still wanted (the normal pattern when none names one)
        public CharacterPatternID GetRandomPatternID()
        {
            var patterns = RemainingItems.Select(n => n.Pattern).Where(p => p != CharacterPatternID.Normal).ToList();
            return patterns.Count == 0 ? CharacterPatternID.Normal : patterns[UnityEngine.Random.Range(0, patterns.Count)];
        }
    }
}
