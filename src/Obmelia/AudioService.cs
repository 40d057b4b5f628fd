using System.Linq;

namespace Obmelia
{
    // Scene-wide audio control on top of the sound pools.
    public class AudioService : Singleton<AudioService>
    {
        public void StopAll()
        {
            if (SoundPooler.Instance == null) return;
            // The keys are copied first so StopSound can change ActiveAudioSources without
            // breaking the loop.
            foreach (var soundType in SoundPooler.Instance.ActiveAudioSources.Keys.ToList())
                SoundPooler.Instance.StopSound(soundType);
        }
    }
}
