/*
 * Vitality fish for FishID.RockFish2 that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class RockFish2 : VitalityFishItem
	{
		public override FishID FishID => FishID.RockFish2;
		public override string IconName => "IconFish44";
		public override string SilhouetteIconName => "IconFish44BW";
	}
}
