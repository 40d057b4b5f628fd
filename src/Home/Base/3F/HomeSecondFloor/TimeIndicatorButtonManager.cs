namespace Obmelia.Utilities
{
    // The time indicator's button: while it is held down (skipping time), the home's objects don't react to the pointer.
    public class TimeIndicatorButtonManager
    {
        public static TimeIndicatorButtonManager Instance { get; } = new();

        public bool IsTimeIndicatorButtonLongPress { get; set; }
    }
}
