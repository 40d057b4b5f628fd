namespace Obmelia.PlayScene
{
    // Parts of a heroine's state a change may be asked for
    public enum HeroineState { Attribute, Action }
}
