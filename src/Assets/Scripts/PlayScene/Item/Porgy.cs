/*
 * Vitality fish for FishID.Porgy that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Porgy : VitalityFishItem
	{
		public override FishID FishID => FishID.Porgy;
		public override string IconName => "IconFish27";
		public override string SilhouetteIconName => "IconFish27BW";
	}
}
