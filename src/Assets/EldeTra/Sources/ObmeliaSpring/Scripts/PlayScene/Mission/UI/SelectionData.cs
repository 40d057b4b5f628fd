using System;

namespace ValvoMex.UI
{
    // One answer of a selection: its text and what picking it does (handed the answer's index)
    public class SelectionData
    {
        public string text;
        public Action<int> clickAction;
    }
}
