/*
 * Vitality fish for FishID.Tuna that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Tuna : VitalityFishItem
	{
		public override FishID FishID => FishID.Tuna;
		public override string IconName => "IconFish5";
		public override string SilhouetteIconName => "IconFish5BW";
	}
}
