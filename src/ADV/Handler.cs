using System;

namespace ADV
{
    // A step of a scene that runs what was registered once, then lets the next execution through
    public class Handler
    {
        public event Action Willexecute;
        public int Executed;

        public void Execute()
        {
            Executed++;
            // The listeners are cleared before they are invoked. A listener that registers again
            // runs on the next Execute, not on this one.
            var action = Willexecute;
            Willexecute = null;
            action?.Invoke();
        }
    }
}
