/*
 * Vitality fish for FishID.FootballFish that restores the inherited default of 10 vitality, with
 * IconFish30 and its silhouette variant.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class FootballFish : VitalityFishItem
	{
		public override FishID FishID => FishID.FootballFish;
		public override string IconName => "IconFish30";
		public override string SilhouetteIconName => "IconFish30BW";
	}
}
