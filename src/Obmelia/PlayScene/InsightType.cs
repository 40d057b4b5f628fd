namespace Obmelia.PlayScene
{
    // What an insight box gives: nothing to learn now (None), or an insight the player takes (Get)
    public enum InsightType { None, Get }
}
