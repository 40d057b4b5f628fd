using System.Collections.Generic;
using Newtonsoft.Json;
using Obmelia.PlayScene;

namespace Obmelia
{
    public partial class LighthouseCleaningDTO
    {
        // the cleaning's lines, shared by every copy of the data
        public static readonly List<DialogueData> _nightDialogue = new();
        public static readonly List<DialogueData> _noSprayDialogue = new();

        [JsonIgnore] public List<DialogueData> NightDialogue => _nightDialogue;
        [JsonIgnore] public List<DialogueData> NoSprayDialogue => _noSprayDialogue;
    }
}
