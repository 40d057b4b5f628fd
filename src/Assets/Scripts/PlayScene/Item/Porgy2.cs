/*
 * Vitality fish for FishID.Porgy2 that restores the inherited default of 10 vitality, with normal
 * and silhouette icons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class Porgy2 : VitalityFishItem
	{
		public override FishID FishID => FishID.Porgy2;
		public override string IconName => "IconFish25";
		public override string SilhouetteIconName => "IconFish25BW";
	}
}
