/*
 * Vitality fish for FishID.RockFish that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class RockFish : VitalityFishItem
	{
		public override FishID FishID => FishID.RockFish;
		public override string IconName => "IconFish21";
		public override string SilhouetteIconName => "IconFish21BW";
	}
}
