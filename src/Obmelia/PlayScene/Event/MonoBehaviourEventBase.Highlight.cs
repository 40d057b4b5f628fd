using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // What the highlight-led events (Yoshiko's meeting and ring, Takane's yoga) keep on their base: the button that
    // ends the event scene, the player's monologue, the events that must come before, and delayed steps
    public abstract partial class MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _waitCompleteButton;
        // The sector the event places the player in
        [SerializeField] public int Value;
        [SerializeField] public EventID _prevEvent = EventID.None;
        /// <summary>
        /// Starts empty rather than null, so callers can loop over it without a null check.
        /// </summary>
        [SerializeField] public EventID[] _completeEvents = Array.Empty<EventID>();
        public bool isComplete;
        // The monologue lines have been read
        public bool DamyShowed = true;

        public AudioClip[] AudioGroup => _audioClips;

        // The player's monologue (lines in the dialogue window)
        public void DamySentenceShow(bool isGallery, string[] lines)
        {
            // This is cleared before the lines show and set again only when Message.Show
            // completes. Polling it tells whether the monologue is still on screen.
            DamyShowed = false;
            Message.Show(lines).ContinueWith(() => DamyShowed = true).Forget();
        }

        // Runs the step after the given number of frames
        public void Delay(int frames, Func<UniTask> step) =>
            UniTask.DelayFrame(frames).ContinueWith(() => this != null ? step() : UniTask.CompletedTask).Forget();
    }
}
