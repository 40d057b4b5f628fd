/*
 * Keeps Takane's clothing and look as shared static state that pattern code changes through named
 * calls. Each Add or Off method puts a fixed piece name into or out of Worn. AfterShower and
 * AfterSleep only set flags, which this class never clears. ApplyTVCommentaryLate fills
 * TVCommentary after a delay.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.CharacterPattern
{
    // Takane's parts and costume: the pieces she wears now, and how she looks after a shower or waking up
    public static class TPCS
    {
        /// <summary>
        /// A set, so wearing a piece twice keeps one entry, and taking off an unworn piece does
        /// nothing.
        /// </summary>
        public static readonly HashSet<string> Worn = new();
        public static bool Wet, BedHair;
        public static string TVCommentary;

        static void Wear(string piece) => Worn.Add(piece);
        static void TakeOff(string piece) => Worn.Remove(piece);

        public static void AddShoes() => Wear("Shoes");
        public static void AddPanties() => Wear("Panties");
        public static void AddBras() => Wear("Bra");
        public static void AddShirt() => Wear("Shirt");
        public static void AddPants() => Wear("Pants");
        public static void AddShorts() => Wear("Shorts");
        public static void AddPantyhoses() => Wear("Pantyhose");
        public static void AddSocks() => Wear("Socks");
        public static void AddRibbon() => Wear("Ribbon");
        public static void RemovePanties() => TakeOff("Panties");
        public static void OffSocks() => TakeOff("Socks");
        public static void OffRibbon() => TakeOff("Ribbon");
        public static void OffCrystalBra() => TakeOff("CrystalBra");
        public static void OffCrystalPanties() => TakeOff("CrystalPanties");

        public static void AfterShower() => Wet = true;
        public static void AfterSleep() => BedHair = true;

        // she talks about the show once she has watched the held time (in hours)
        public static async UniTask ApplyTVCommentaryLate(float hold)
        {
            // A negative hold waits no time; otherwise hold becomes milliseconds, e.g. 2.5 waits
            // 2500 ms.
            await UniTask.Delay((int)(Mathf.Max(hold, 0f) * 1000));
            // Uses the raw hold: 2 or more picks the long line, 1.5 the short one.
            TVCommentary = LocalizeManager.LocalizeText(hold >= 2f ? "Takane.TV.Long" : "Takane.TV.Short");
        }
    }
}
