/*
 * Vitality fish for FishID.Moray2 that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Moray2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Moray2;
		public override string IconName => "IconFish43";
		public override string SilhouetteIconName => "IconFish43BW";
	}
}
