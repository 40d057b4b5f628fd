namespace PelleTec.UI.Screen
{
    // The screen-wide effects SingletonScreen plays
    public enum ScreenEffect { ShowDim, HideDim }
}
