using System.Linq;
using Obmelia.PlayScene.Mission;

namespace Obmelia.PlayScene
{
    public partial class MissionManager
    {
        // The treasure story after the first chain (shrine, cleaning, mended shrine, spring walk, wooden fox, ratatouille):
        // each step starts (its CanSet) once the one before it has ended, its story scripts, items or rewards telling so
        static MissionManager()
        {
            Classes[MissionID.Treasure_First_Enter_Obmelia_Shrine] = () => new TreasureFirstEnterObmeliaShrine();
            Classes[MissionID.Treasure_Clean_Shrine] = () => new TreasureCleanShrine();
            Classes[MissionID.Treasure_After_Fix_Ema] = () => new TreasureAfterFixEma();
            Classes[MissionID.Treasure_After_Meet_Kitsune] = () => new TreasureAfterMeetKitsune();
            Classes[MissionID.Treasure_After_Pick_Wood_Fox] = () => new TreasureAfterPickWoodFox();
            Classes[MissionID.Treasure_Cook_To_Haruko] = () => new TreasureCookToHaruko();
            // steps that end on their own goal, not with their scene
            StepsWithGoal = StepsWithGoal.Concat(new[]
            {
                MissionID.Treasure_First_Enter_Obmelia_Shrine, MissionID.Treasure_Clean_Shrine,
                MissionID.Treasure_After_Pick_Wood_Fox, MissionID.Treasure_Cook_To_Haruko,
            }).ToArray();
            // what a step gives: the cleaning tools, the wooden fox head found on the spring walk
            global::Obmelia.MissionDTO.RewardTable[MissionID.Treasure_First_Enter_Obmelia_Shrine] = new[] { new RewardSlotData(ItemID.SprayBottle, 1), new RewardSlotData(ItemID.Rag, 1) };
            global::Obmelia.MissionDTO.RewardTable[MissionID.Treasure_After_Meet_Kitsune] = new[] { new RewardSlotData(ItemID.WoodFoxHead, 1) };
        }
    }
}
