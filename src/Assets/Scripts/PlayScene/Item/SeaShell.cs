/*
 * Vitality fish for FishID.SeaShell with normal and silhouette icons, the default vitality gain
 * raised from 10 to 20 when eaten.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public class SeaShell : VitalityFishItem
	{
		public override FishID FishID => FishID.SeaShell;
		public override string IconName => "IconFish4";
		public override string SilhouetteIconName => "IconFish4BW";
		
		/// <summary>
		/// Read by VitalityFishItem.Use, so eating one SeaShell passes 20 to RecoverVitality.
		/// </summary>
		public override int IncreaseVitalityAmount => 20;
	}
}
