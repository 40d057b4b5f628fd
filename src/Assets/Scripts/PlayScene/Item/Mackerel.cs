/*
 * Vitality fish for FishID.Mackerel that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Mackerel : VitalityFishItem
	{
		public override FishID FishID => FishID.Mackerel;
		public override string IconName => "IconFish1";
		public override string SilhouetteIconName => "IconFish1BW";
	}
}
