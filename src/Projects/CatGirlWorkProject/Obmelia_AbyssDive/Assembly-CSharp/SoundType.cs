namespace Obmelia
{
    // Sound channels; the names match the audio mixer groups. Bgm/Se are the option screen's names for BGM/SFX.
    public enum SoundType
    {
        BGM,
        SFX,
        Ambience,
        Voice,
        Bgm = BGM,
        Se = SFX,
    }
}
