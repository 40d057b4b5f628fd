using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    // The backyard NPC the player clicked last; its talk plays once the backyard scene is up
    public class BackyardHandler : Singleton<BackyardHandler>
    {
        public const string OldWomanName = "Farm Old Woman";

        /// <summary>
        /// -1 means no interaction is pending.
        /// </summary>
        public int InteractedID { get; set; } = -1;

        // The old woman tells what working the farm costs: vitality to sow, gold for the next plot
        public static List<DialogueData> OldWomanTalk()
        {
            var farm = FarmHandler.Instance;
            var lines = new List<DialogueData>
            {
                new(OldWomanName, $"Sowing a plot takes {FarmHandler.NeedVitality} vitality. Come back the next day to harvest."),
            };
            // The expand offer needs a FarmHandler instance and a plot left; otherwise the old
            // woman says every plot is tilled.
            lines.Add(farm != null && FarmHandler.RemainFarm > 0
                ? new DialogueData(OldWomanName, $"I can till another plot for {farm.NeedGoldToExpand} gold.")
                : new DialogueData(OldWomanName, "Every plot is tilled already."));
            return lines;
        }

        public async UniTask PlayInteraction()
        {
            var npc = Object.FindObjectsByType<FarmOldWoman>(FindObjectsInactive.Exclude, FindObjectsSortMode.None).FirstOrDefault(n => n.ID == InteractedID);
            // Cleared before the talk so that one click plays one talk, even when no NPC matches.
            InteractedID = -1;
            if (npc == null) return;
            // An NPC without its own dialogue falls back to the old woman's talk.
            await CommonUIManager.Instance.StartDialogue(npc.TalkDialogueDatas ?? OldWomanTalk());
        }
    }
}
