/*
 * A dish that restores 35 vitality, cooked from one Flounder and one CookingOil.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 튀김
    /// </summary>
    public class FriedFish : CookItemBase
    {
        public const int IncreaseVitalityAmount = 35;

        public override string Name => "튀김";
        public override string Description => $"활력을 {IncreaseVitalityAmount} 회복할 수 있습니다.";
        public override int Price => 300;
        public override string IconName => "FriedFish";
        
        public override List<CookIngredientData> NeedIngredients => new()
        {
            new (ItemID.Flounder, 1),
            new (ItemID.CookingOil, 1),
        };

        /// <summary>
        /// Each read rolls a new integer from 1 to 10. A roll of 1 or 2 (a 20% chance) gives 50 and
        /// any other roll gives 100, so two reads can differ.
        /// </summary>
        public override int SuccessProb => UnityEngine.Random.Range(1, 11) <= 2 ? 50 : 100;

        /// <summary>
        /// Vitality is raised only after the base Use has removed one dish. With none held, false
        /// is returned and nothing changes.
        /// </summary>
        public override bool Use()
        {
            var owner = GameManager.Get<UserDataManager>().UserData;

            if(base.Use())
            {
                owner.IncreaseVitality(IncreaseVitalityAmount);

                return true;
            }

            return false;
        }

        public static void ksa()
        {

        }
    }
}
