namespace PelleTec.UI.Screen
{
    // The screen-wide effects SingletonScreen plays
    public enum ScreenEffect_1 { ShowDim, HideDim }
}
