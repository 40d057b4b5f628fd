namespace Obmelia
{
    // Keys of SoundManager's general UI sound table
    public enum GeneralSoundID
    {
        None,
        Click,
        Hover,
    }

    // Keys of SoundManager's H-scene clip table (one clip picked at random per key)
    public enum HSoundID
    {
        None,
    }
}
