/*
 * Vitality fish for FishID.Marlin2 that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Marlin2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Marlin2;
		public override string IconName => "IconFish52";
		public override string SilhouetteIconName => "IconFish52BW";
	}
}
