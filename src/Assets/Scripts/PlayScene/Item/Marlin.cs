/*
 * Vitality fish for FishID.Marlin that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Marlin : VitalityFishItem
	{
		public override FishID FishID => FishID.Marlin;
		public override string IconName => "IconFish24";
		public override string SilhouetteIconName => "IconFish24BW";
	}
}
