namespace Obmelia
{
    // Display mode chosen on the option screen
    public enum ScreenMode
    {
        FullScreen,
        Window,
    }
}
