/*
 * Base for edible fish: Use spends one held fish and restores vitality by IncreaseVitalityAmount,
 * which is 10 unless a subclass overrides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Item
{
	public abstract class VitalityFishItem : FishItem, IUseItem
	{
		/// <summary>
		/// Builds a lookup key from the enum name rather than literal text; for FishID.Tuna this
		/// gives "FISH_Tuna_DESC".
		/// </summary>
		public override string Description => $"FISH_{FishID}_DESC";

		public virtual int IncreaseVitalityAmount => 10;
		
		public bool Use()
		{
			// A result of 0 from DecreaseIHave(1) returns false before RecoverVitality runs, so
			// vitality is unchanged.
			if (DecreaseIHave(1) == 0) return false;
			obmelia.RecoverVitality(IncreaseVitalityAmount);

			return true;
		}
	}
}
