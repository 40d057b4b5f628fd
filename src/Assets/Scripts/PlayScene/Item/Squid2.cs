/*
 * Vitality fish for FishID.Squid2 that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Squid2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Squid2;
		public override string IconName => "IconFish36";
		public override string SilhouetteIconName => "IconFish36BW";
	}
}
