/*
 * Vitality fish for FishID.Stingray2 that restores the inherited default of 10 vitality, with
 * normal and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Stingray2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Stingray2;
		public override string IconName => "IconFish54";
		public override string SilhouetteIconName => "IconFish54BW";
	}
}
