namespace Utage
{
    // How a bubble message window appears: left to the scenario, fading in, or growing upward
    public enum BubbleMessageWindowType
    {
        /// <summary>
        /// Unity serializes enums as their underlying ints (0, 1, 2), so reordering changes the
        /// saved values.
        /// </summary>
        Custom,
        Dissolve,
        GrowUp,
    }
}
