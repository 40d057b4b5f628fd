/*
 * Vitality fish for FishID.Stingray that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Stingray : VitalityFishItem
	{
		public override FishID FishID => FishID.Stingray;
		public override string IconName => "IconFish22";
		public override string SilhouetteIconName => "IconFish22BW";
	}
}
