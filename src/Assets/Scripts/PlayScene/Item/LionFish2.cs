/*
 * Vitality fish for FishID.LionFish2 that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class LionFish2 : VitalityFishItem
	{
		public override FishID FishID => FishID.LionFish2;
		public override string IconName => "IconFish55";
		public override string SilhouetteIconName => "IconFish55BW";
	}
}
