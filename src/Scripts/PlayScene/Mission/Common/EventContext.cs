using System.Collections.Generic;

namespace Obmelia.PlayScene.UI
{
    // The lines an event shows instead of its scenario, and what ends it
    public class EventContext
    {
        public List<DialogueData> ListData;
        public HashSet<EventStateConditionChecker> ConditionCheckerSet = new();
    }
}
