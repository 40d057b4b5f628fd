/*
 * Vitality fish for FishID.Hammerhead2 that restores the inherited default of 10 vitality, with
 * IconFish56 and its silhouette variant.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Hammerhead2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Hammerhead2;
		public override string IconName => "IconFish56";
		public override string SilhouetteIconName => "IconFish56BW";
	}
}
