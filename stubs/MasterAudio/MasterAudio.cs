// Stand-in for Master Audio (namespace DarkTonic.MasterAudio): named sound groups holding their volume and stopped state.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudioGroup
    {
        public string Name { get; }
        public float Volume { get; set; } = 1f;
        public bool Stopped { get; internal set; }
        public MasterAudioGroup(string name) => Name = name;
    }

    public class MasterAudio : MonoBehaviour
    {
        static readonly Dictionary<string, MasterAudioGroup> _groups = new();
        static MasterAudio() => FrameLoop.Resetting += _groups.Clear;

        public static MasterAudioGroup SoundGroupByName(string sType)
        {
            if (!_groups.TryGetValue(sType, out var g)) _groups[sType] = g = new MasterAudioGroup(sType);
            return g;
        }

        public static void StopSoundGroup(string sType, bool fadeOut = false) => SoundGroupByName(sType).Stopped = true;
    }
}
