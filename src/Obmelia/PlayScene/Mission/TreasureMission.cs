/*
 * Common base for treasure missions that gives each one the treasure mission-tab icon.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    public abstract class TreasureMission : MissionBase, ITreasureMission
    {
        public override Sprite TabIcon { get { return LoadingData.GetCommonIcon(IconID.Tab_Mission_Treasure_Icon); } }
    }
}
