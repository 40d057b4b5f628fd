/*
 * Vitality fish for FishID.Flounder2 that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Flounder2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Flounder2;
		public override string IconName => "IconFish8";
		public override string SilhouetteIconName => "IconFish8BW";
	}
}
