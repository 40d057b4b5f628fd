/*
 * Vitality fish for FishID.Tuna2 that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Tuna2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Tuna2;
		public override string IconName => "IconFish45";
		public override string SilhouetteIconName => "IconFish45BW";
	}
}
