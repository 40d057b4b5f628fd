/*
 * Consumable that restores 10 vitality per use and raises the UseStamina global flag for each
 * successful use; the Description text repeats the 10, so both change together.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class StaminaX : ItemBase, IUseItem {
        public const int IncreaseVitalityAmount = 10;
        public override string Name { get => "スタミナ回復（小）"; }
        public override string Description { get => "体力ゲージを10回復する。"; }
        public override string IconName { get => IconNames.StaminaX; }

        public bool Use() {
            // A return of 0 from DecreaseIHave aborts the use: nothing is recovered, no flag
            // fires, and false is returned.
            if (DecreaseIHave(1) == 0) return false;
            obmelia.RecoverVitality(IncreaseVitalityAmount);
            // The flag holds this item's ID and true only while Condition() runs, then is reset,
            // so it acts as a one-shot event.
            GlobalFlagGroup.GlobalFlags.UseStamina.Id = ItemID;
            GlobalFlagGroup.GlobalFlags.UseStamina.Value = true;
            GlobalFlagGroup.GlobalFlags.UseStamina.Condition();
            GlobalFlagGroup.GlobalFlags.UseStamina.Value = false;
            GlobalFlagGroup.GlobalFlags.UseStamina.Id = ItemID.Empty;
            return true;
        }
    }
} // End Namespace: Obmelia.PlayScene.Item
