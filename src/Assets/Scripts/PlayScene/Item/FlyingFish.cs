/*
 * Vitality fish for FishID.FlyingFish that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class FlyingFish : VitalityFishItem
	{
		public override FishID FishID => FishID.FlyingFish;
		public override string IconName => "IconFish26";
		public override string SilhouetteIconName => "IconFish26BW";
	}
}
