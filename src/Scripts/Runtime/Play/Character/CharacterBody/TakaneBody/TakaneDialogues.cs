/*
 * Builds Takane's dialogue tables once, when the static class is first used; each entry turns text
 * keys into lines localized at that moment and tagged with her ID and a dialogue type. The talk
 * and gift tables are keyed by favour level, the housework ones by housework type. TakaneBody
 * turns her favour into that level and an expression index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Dialogue
{
    public enum HouseworkType { Cleaning, Cooking, Laundry }

    // The housework Takane was given today
    public static class HouseworkInitData
    {
        public static HouseworkType HouseworkType = HouseworkType.Cleaning;
    }

    // Takane's talk and gift lines (text keys of the localize table), by favour level, expression or housework
    public static class CharacterMissionExtension
    {
        static List<DialogueData> Lines(DialogueType type, params string[] keys)
        {
            // One line per key, in the given order; no keys gives an empty list.
            var list = new List<DialogueData>();
            foreach (var key in keys)
                list.Add(new DialogueData(CharacterID.Takane.CharacterName(true), LocalizeManager.LocalizeText(key)) { CharacterID = CharacterID.Takane, Type = type });
            return list;
        }

        // a housework talk and the lines of the housework body's choices (CharacterBodyBase.Interact, HouseworkCharacterBodyBase)
        static List<DialogueData> HouseworkLines(string talkKey)
        {
            // The order is fixed: the housework talk comes first, then one line each for the
            // housework, slap-open, slap-close and not-now cases.
            var lines = Lines(DialogueType.Talk, talkKey);
            lines.AddRange(Lines(DialogueType.Dad1, "Takane.Talk.Housework"));
            lines.AddRange(Lines(DialogueType.SlapOpen, "Takane.Talk.SlapOpen"));
            lines.AddRange(Lines(DialogueType.SlapClose, "Takane.Talk.SlapClose"));
            lines.AddRange(Lines(DialogueType.TalkPreConditionFail, "Takane.Talk.NotNow"));
            return lines;
        }

        /// <summary>
        /// Keys 0 to 3 cover the whole range of TakaneBody.FavorLevel.
        /// </summary>
        public static readonly Dictionary<int, List<DialogueData>> TakaneGiftReactionDialogueDatas = new()
        {
            { 0, Lines(DialogueType.Talk, "Takane.Gift.Low") },
            { 1, Lines(DialogueType.Talk, "Takane.Gift.Middle") },
            { 2, Lines(DialogueType.Talk, "Takane.Gift.High") },
            { 3, Lines(DialogueType.Talk, "Takane.Gift.Max") },
        };

        public static readonly Dictionary<int, List<DialogueData>> TakaneTalkDialogueDatas = new()
        {
            { 0, Lines(DialogueType.Talk, "Takane.Talk.Normal1") },
            { 1, Lines(DialogueType.Talk, "Takane.Talk.Normal2") },
            { 2, Lines(DialogueType.Talk, "Takane.Talk.Normal3") },
        };

        public static readonly Dictionary<HouseworkType, List<DialogueData>> TakaneHouseWorkGiftReactionDialogueDatas = new()
        {
            { HouseworkType.Cleaning, Lines(DialogueType.Talk, "Takane.HouseworkGift.Cleaning") },
            { HouseworkType.Cooking, Lines(DialogueType.Talk, "Takane.HouseworkGift.Cooking") },
            { HouseworkType.Laundry, Lines(DialogueType.Talk, "Takane.HouseworkGift.Laundry") },
        };

        public static readonly Dictionary<HouseworkType, List<DialogueData>> TakaneHouseWorkTalkDialogueDatas = new()
        {
            { HouseworkType.Cleaning, HouseworkLines("Takane.HouseworkTalk.Cleaning") },
            { HouseworkType.Cooking, HouseworkLines("Takane.HouseworkTalk.Cooking") },
            { HouseworkType.Laundry, HouseworkLines("Takane.HouseworkTalk.Laundry") },
        };
    }
}

namespace Obmelia.PlayScene
{
    public abstract partial class TakaneBody
    {
        // 0..3 by how far her favour is toward its limit
        public int FavorLevel
        {
            get
            {
                var data = PlayManager.PlayData.HeroineData.Characters.LookUp(CharacterID.Takane);
                // Favour counted in quarters of her limit, rounding down. With limit 100, favour
                // 49 gives 196 / 100 = 1, and favour 100 or more clamps to 3. No record, a limit
                // of 0 or below, or negative favour gives 0.
                return data == null || data.FavorLimit <= 0 ? 0 : Mathf.Clamp(data.Favor * 4 / data.FavorLimit, 0, 3);
            }
        }

        // her half-body expression follows her favour (0 cool, 1 soft, 2 smiling)
        public int HalfBodyExpressionID => Mathf.Min(FavorLevel, 2);
    }

    public partial class HouseworkTakaneBody
    {
        /// <summary>
        /// Random.Range with ints excludes the top value, so the name ends in 1, 2 or 3.
        /// </summary>
        public string GetHalfBodyNameBySmallDice() => $"TakaneNormalHalfBody{Random.Range(1, 4)}";
    }

    public abstract partial class ToiletBodyBase
    {
        /// <summary>
        /// Her asset name with ToiletHalfBody appended.
        /// </summary>
        public string BodyName => $"{AssetUtil.GetCharacterAssetName(CharacterID)}ToiletHalfBody";
    }
}
