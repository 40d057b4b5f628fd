using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // What Mio's mission scenes (kitchen bug, rabbit food, squid porridge) walk with: the player's figure, the message
    // balloon, the name plate, their music, and the event that follows them
    public abstract partial class MonoBehaviourEventBase
    {
        public class EventScreens
        {
            public GameObject Plate;
        }

        public class EventFlowData
        {
            /// <summary>
            /// None means the scene has no follow-up event.
            /// </summary>
            public EventID NextEventID = EventID.None;
            public int sector; public AudioClip bgm; // the event's sector and music (highlight-led events)
        }

        [SerializeField] public global::Player _player;
        [SerializeField] public Communicator communicator;
        [SerializeField] public AudioClip[] _audioClips = Array.Empty<AudioClip>();
        public readonly EventScreens _screens = new();
        public readonly EventFlowData _eventData = new();
        public readonly CancellationTokenSource _cts = new();

        // hideScene: the scene's objects are hidden first (the override), else only the activation is dropped
        public bool Deactivate(bool hideScene) => hideScene ? Deactivate() : DeactivateDefault();

        /// <summary>
        /// False whenever no EventManager exists.
        /// </summary>
        public bool IsActivatedNext() => EventManager.Instance != null && EventManager.Instance.IsActivated(_eventData.NextEventID);

        // Mio's figure comes back to the scene, in front
        public void ReplaceActor()
        {
            // Visibility is only set when a figure exists, but Prioritye runs either way.
            if (Mio.MioObj is { } mio) mio.Visible = true;
            Mio.Prioritye();
        }

        // The scene ends: its scenario plays (completing it unless replayed in the gallery), then the event that follows
        public async UniTask NextEvent(EventID nextEventID, bool isGallery)
        {
            await PlayScenario(isGallery);
            // The next event plays only outside the gallery, when one is set and an EventManager
            // exists. It is awaited, so this task ends after it.
            if (!isGallery && nextEventID != EventID.None && EventManager.Instance != null) await EventManager.Instance.PlayEvent(nextEventID);
        }
    }
}
