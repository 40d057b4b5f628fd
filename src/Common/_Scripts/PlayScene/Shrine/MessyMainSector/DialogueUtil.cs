using System.Collections.Generic;
using Obmelia.PlayScene;

namespace Obmelia.UI.Tutorial
{
    // Dialogue lines from the localize table: the speaker is NPC_<id>, the line <key>[_<section>]
    public static class DialogueUtil
    {
        public static List<DialogueData> CreateDatas(NPC.ID talker, string key, string section = null) => new()
        {
            new DialogueData(LocalizeManager.LocalizeText($"NPC_{talker}"), LocalizeManager.LocalizeText(section == null ? key : $"{key}_{section}")),
        };
    }
}
