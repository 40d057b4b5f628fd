/*
 * Vitality fish for FishID.Hammerhead that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Hammerhead : VitalityFishItem
	{
		public override FishID FishID => FishID.Hammerhead;
		public override string IconName => "IconFish20";
		public override string SilhouetteIconName => "IconFish20BW";
	}
}
