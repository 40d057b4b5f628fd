namespace Obmelia.GameSystem.Audio
{
    // Sound effects of the hotel (clips under Resources/SFX by these names)
    public enum SFXPlayID
    {
        MoveTransition, ObjectAppear,
    }
}
