using Obmelia;
using Obmelia.PlayScene.Cost;

namespace Evlevex.PlayScene
{
    // The level cost (CostManager.Init: new Level(CostID.Level, initHaveCost: 1, calculable: 2)): a content played to
    // its end uses one (ContentManager.EndPlayingContent); RefreshCostAmount skips it
    public class Level : CostBase
    {
        // initHaveCost: what a new game holds (CostRepository.LoadData); calculable: the level's growth factor, read by nothing here
        public Level(CostID costID, int initHaveCost, float calculable) => _costID = costID;

        public override string Name => _costID.ToString();
        public override int MaxAmount => int.MaxValue;
    }
}
