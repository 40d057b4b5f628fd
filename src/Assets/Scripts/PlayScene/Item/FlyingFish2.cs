/*
 * Vitality fish for FishID.FlyingFish2 that restores the inherited default of 10 vitality, with
 * IconFish35 and its silhouette variant.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class FlyingFish2 : VitalityFishItem
	{
		public override FishID FishID => FishID.FlyingFish2;
		public override string IconName => "IconFish35";
		public override string SilhouetteIconName => "IconFish35BW";
	}
}
