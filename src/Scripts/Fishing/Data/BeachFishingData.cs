/*
 * On the beach, the weights for ranks A, B and C are 5, 25 and 70, totalling 100, and each read
 * builds a new list.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Content.Fishing
{
    /// <summary>
    /// 海滩鱼数据
    /// </summary>
    public class BeachFishingData : FishingData
    {
        public override List<RandomData<FishRank>> RankRandomDatas => new ( )
        {
            new(FishRank.A, 5),
            new(FishRank.B, 25),
            new(FishRank.C, 70),
        };
    }
}
