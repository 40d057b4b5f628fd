/*
 * A dish that restores 15 vitality, cooked from one SquidPorridge, one Daikon and one EggPlant, so
 * it needs another dish as an ingredient. Its success probability stays at the base 100.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 라따뚜이
    /// </summary>
    public class Ratatouille : CookItemBase
    {
        public const int IncreaseVitality = 15;

        public override string Name => "라따뚜이";
        public override string Description => $"활력 {IncreaseVitality}를 회복할 수 있다";
        public override int Price => 700;
        public override string IconName => "Ratatouille";

        public override List<CookIngredientData> NeedIngredients => new()
        {
            new(ItemID.SquidPorridge, 1),
            new(ItemID.Daikon, 1),
            new(ItemID.EggPlant, 1),
        };

        /// <summary>
        /// Vitality rises only when the base Use has spent one dish; otherwise the call returns
        /// false.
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
