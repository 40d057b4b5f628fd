/*
 * Vitality fish for FishID.Mackerel2 that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Mackerel2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Mackerel2;
		public override string IconName => "IconFish37";
		public override string SilhouetteIconName => "IconFish37BW";
	}
}
