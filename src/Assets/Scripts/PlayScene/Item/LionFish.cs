/*
 * Vitality fish for FishID.LionFish that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class LionFish : VitalityFishItem
	{
		public override FishID FishID => FishID.LionFish;
		public override string IconName => "IconFish19";
		public override string SilhouetteIconName => "IconFish19BW";
	}
}
