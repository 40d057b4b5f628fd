// Shared string constants of the popups
public static class DQStr
{
    public const string Empty = "";
}
