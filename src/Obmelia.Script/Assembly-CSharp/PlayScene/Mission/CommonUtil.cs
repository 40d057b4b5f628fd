using System.Linq;

namespace Obmelia.PlayScene.Mission
{
    /// <summary>
    /// Null input gives an empty array; a reward with no item but a sprite is kept.
    /// </summary>
    public static class CommonUtil
    {
        // The rewards as the mission panel shows them: an own copy, empty rewards left out
        public static RewardSlotData[] GetCommonEditUseRewardSlotDatas(RewardSlotData[] rewards) =>
            (rewards ?? System.Array.Empty<RewardSlotData>()).Where(r => r.ID != ItemID.None || r.Sprite != null).ToArray();
    }
}
