/*
 * Vitality fish for FishID.Squid that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Squid : VitalityFishItem
	{
		public override FishID FishID => FishID.Squid;
		public override string IconName => "IconFish2";
		public override string SilhouetteIconName => "IconFish2BW";
	}
}
