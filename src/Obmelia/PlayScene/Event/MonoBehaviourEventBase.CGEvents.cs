using System;
using Cysharp.Threading.Tasks;
using Obmelia.GameSystem;

namespace Obmelia.PlayScene.Event
{
    // The CG events (Takane's ring and fish bowl) name the ID in lower case and wait on their voices
    public abstract partial class MonoBehaviourEventBase
    {
        public EventID eventID { get => EventID; set => EventID = value; }

        // Plays the voice (the clip named after its number) and waits until it has been heard
        public async UniTask WaitForEventObjectPlaying(AppAudioSource.Enums.VoiceNumber voice)
        {
            // The clip is found by the enum name. With no SoundManager or clip, nothing plays and
            // the wait is 1 s.
            var clip = SoundManager.Instance != null ? SoundManager.FindClip(voice.ToString()) : null;
            if (clip != null) SoundManager.Instance.Play(SoundType.Voice, clip);
            // The wait is the clip length, or 1 s when that length is 0.
            await UniTask.Delay(TimeSpan.FromSeconds(clip != null && clip.length > 0 ? clip.length : 1f));
        }
    }
}
