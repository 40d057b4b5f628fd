namespace Obmelia.Utilities
{
    // The names of the home's background messages.
    public static class MessageString
    {
        public const string Time_Update = nameof(Time_Update);
        public const string MiniGame_On_End = nameof(MiniGame_On_End);
    }
}
