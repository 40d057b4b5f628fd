/*
 * A dish that restores 15 vitality, cooked from one Boots and one CookingOil.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 고등어밥
    /// </summary>
    public class MackerelRice : CookItemBase
    {
        public const int IncreaseVitality = 15;

        public override string Name => "고등어밥";
        public override string Description => $"활력 {IncreaseVitality}를 회복할 수 있다";
        public override int Price => 500;
        public override string IconName => "MackerelRice";

        public override List<CookIngredientData> NeedIngredients => new()
        {
            new(ItemID.Boots, 1),
            new(ItemID.CookingOil, 1),
        };

        /// <summary>
        /// Each read rolls from 1 to 10. A roll of 1 to 3 (a 30% chance) gives 50 and any other
        /// roll gives 100.
        /// </summary>
        public override int SuccessProb => UnityEngine.Random.Range(1, 11) <= 3 ? 50 : 100;

        /// <summary>
        /// Spends one dish through the base Use, then raises vitality by 15. Returns false with no
        /// effect when none is held.
        /// </summary>
        public override bool Use()
        {
            var owner = GameManager.Get<UserDataManager>().UserData;

            if (base.Use())
            {
                owner.IncreaseVitality(IncreaseVitality);

                return true;
            }

            return false;
        }
    }
}
