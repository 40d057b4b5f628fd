/*
 * A dish that restores 25 vitality, cooked from one Coelacanth, one Coelacanth2 and one EggPlant.
 * It is in turn an ingredient of ClamChowder.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 쪄서 남긴 농어
    /// </summary>
    public class SteamedRockfish : CookItemBase
    {
        public const int IncreaseVitality = 25;

        public override string Name => "찌고 남긴 농어";
        public override string Description => $"활력 {IncreaseVitality}를 회복할 수 있다";
        public override int Price => 200;
        public override string IconName => "SteamedRockfish";

        public override List<CookIngredientData> NeedIngredients => new()
        {
            new(ItemID.Coelacanth, 1),
            new(ItemID.Coelacanth2, 1),
            new(ItemID.EggPlant, 1),
        };

        /// <summary>
        /// Rolled again on each read: a roll from 1 to 10 that lands on 1 or 2 (20%) gives 50, and
        /// any other roll gives 100.
        /// </summary>
        public override int SuccessProb => UnityEngine.Random.Range(1, 11) <= 2 ? 50 : 100;

        /// <summary>
        /// Spends one dish through the base Use, then raises vitality by 25. Returns false with no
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
