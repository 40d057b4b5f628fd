namespace Obmelia.Movement
{
    // The axes the player may move along: none while a cutscene holds it
    public enum MoveableAxis { Lock, X, XY }
}
