using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Another name of SoundManager: the mini-games and events call it as AudioManager.
    public static class AudioManager
    {
        public enum AudioType { BGM, SFX }

        public static SoundManager Instance => SoundManager.Instance;
        public static SoundManager Ins => Instance;
        public static bool HasInstance => Instance != null;
        public static bool Instantiated => HasInstance;

        // Plays a spot's BGM playlist (the clip named after the list under Resources/BGM).
        public static void RunBGList(Enum list) => Instance.PlayBGM(Resources.Load<AudioClip>($"BGM/{list}")).Forget();
    }
}
