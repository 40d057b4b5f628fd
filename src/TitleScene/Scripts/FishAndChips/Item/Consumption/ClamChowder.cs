/*
 * A cooked dish that restores 20 vitality when eaten. It is made from one CoupleRing, one
 * SteamedRockfish and one CookingOil, and it keeps the base success probability of 100.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 조개지
    /// </summary>
    public class ClamChowder : CookItemBase
    {
        public const int IncreaseVitality = 20;

        public override string Name => "조개지";
        public override string Description => $"활력 {IncreaseVitality}을 회복할 수 있다";
        public override int Price => 700;
        public override string IconName => "ClamChowder";

        public override List<CookIngredientData> NeedIngredients => new()
        {
            new(ItemID.CoupleRing, 1),
            new(ItemID.SteamedRockfish, 1),
            new(ItemID.CookingOil, 1),
        };

        /// <summary>
        /// Vitality rises only after the base Use has spent one dish. With none held, the call
        /// returns false and nothing changes.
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
