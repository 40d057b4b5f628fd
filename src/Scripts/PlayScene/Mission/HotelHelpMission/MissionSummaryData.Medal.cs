using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class MissionSummaryData
    {
        // the picture of the mission's reward: the hotel medal, or the heroine's icon
        public Sprite medalOrHeroineIcon;
    }
}
