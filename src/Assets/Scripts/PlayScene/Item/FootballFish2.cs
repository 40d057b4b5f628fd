/*
 * Vitality fish for FishID.FootballFish2 that restores the inherited default of 10 vitality, with
 * IconFish46 and its silhouette variant.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class FootballFish2 : VitalityFishItem
	{
		public override FishID FishID => FishID.FootballFish2;
		public override string IconName => "IconFish46";
		public override string SilhouetteIconName => "IconFish46BW";
	}
}
