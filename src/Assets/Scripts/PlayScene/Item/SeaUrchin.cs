/*
 * Vitality fish for FishID.SeaUrchin with normal and silhouette icons, the default vitality gain
 * raised from 10 to 25 when eaten.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class SeaUrchin : VitalityFishItem
	{
		public override FishID FishID => FishID.SeaUrchin;
		public override string IconName => "IconFish3";
		public override string SilhouetteIconName => "IconFish3BW";
		
		/// <summary>
		/// Read by VitalityFishItem.Use, so eating one SeaUrchin passes 25 to RecoverVitality.
		/// </summary>
		public override int IncreaseVitalityAmount => 25;
	}
}
