namespace SH.UI
{
    // The click sound of the moving screen's interactions
    public enum UISoundType { Common, MiniGame }
}
