/*
 * Vitality fish for FishID.Moray that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Moray : VitalityFishItem
	{
		public override FishID FishID => FishID.Moray;
		public override string IconName => "IconFish7";
		public override string SilhouetteIconName => "IconFish7BW";
	}
}
