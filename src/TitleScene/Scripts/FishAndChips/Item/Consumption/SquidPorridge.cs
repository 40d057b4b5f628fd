/*
 * A dish that restores 1 AP instead of vitality, cooked from one Detector and one CookingOil. It
 * is itself an ingredient of Ratatouille.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 오징어죽
    /// </summary>
    public class SquidPorridge : CookItemBase
    {
        public const int IncreaseAP = 1;

        public override string Name => "오징어죽";
        public override string Description => $"AP를 {IncreaseAP} 회복할 수 있습니다.";
        public override int Price => 500;
        public override string IconName => "SquidPorridge";

        public override List<CookIngredientData> NeedIngredients => new()
        {
            new(ItemID.Detector, 1),
            new(ItemID.CookingOil, 1),
        };

        /// <summary>
        /// AP is increased only after the base Use removes one porridge. With none held, the call
        /// returns false.
        /// </summary>
        public override bool Use()
        {
            var owner = GameManager.Get<UserDataManager>().UserData;

            if (base.Use())
            {
                owner.IncreaseAP(IncreaseAP);
                return true;
            }

            return false;
        }
    }
}
