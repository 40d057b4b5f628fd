namespace Obmelia
{
    // The game's audio channels as the scenario code reads them (Engine.Music.Volume)
    public static class Engine
    {
        public static readonly AudioChannel Music = new AudioChannel(SoundType.Bgm);

        public class AudioChannel
        {
            readonly SoundType _type;

            public AudioChannel(SoundType type) => _type = type;

            // The applied volume (channel x master); full until the options are loaded
            public float Volume => OptionManager.SoundVolumes.ContainsKey(_type) ? OptionManager.SoundVolume(_type) : 1f;
        }
    }
}
