/*
 * Gathers every scene event object into an ID-keyed table and drives each event's lifecycle:
 * setup, restoring saved state, activation, playback, completion and skipping. Init must run
 * first, since it fills _concreteEvents and creates the completion observable and the skip token
 * source that every later call uses. PlayEvent and PlayGallery switch on event mode and await the
 * event's own Play. CompleteEvent marks the event Complete and publishes its ID through
 * OnEventComplete. The parameterless ActivateEvent switches event mode off again. A shared
 * CancellationTokenSource lets SkipEvent cancel whatever currently holds the skip token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class EventManager : OdinSingleton<EventManager>, IInitializable
    {
        [SerializeField] public Transform EventParent;

        /// <summary>
        /// Serialized through Odin, and refilled by Init from the objects found in the scene, so
        /// its inspector contents are cleared on startup.
        /// </summary>
        [SerializeField]
        [Space]
        public Dictionary<EventID, Event.MonoBehaviourEventBase> _events;
        /// <summary>
        /// Every other lookup in this class goes through this table; the indexer throws
        /// KeyNotFoundException for an unregistered ID, except in SetEventState.
        /// </summary>
        public Dictionary<EventID, Event.IEvent> _concreteEvents;
        public CancellationTokenSource _cancellationTokenSource;

        public List<EventID> _activateEvents;
        public Observable<EventID> _onEventComplete;

        public IReadOnlyList<EventID> ActivateEvents => _activateEvents;
        public IObservable<EventID> OnEventComplete => _onEventComplete;

        public bool _isEventMode;
        public EventID _playingEventID;

        /// <summary>
        /// Setting this shows or hides the event UI to match the new value, even when the value
        /// does not change.
        /// </summary>
        public bool IsEventMode
        {
            get => _isEventMode;
            set
            {
                _isEventMode = value;
                if (_isEventMode)
                {
                    SetEventUIVisible(true);
                }
                else
                {
                    SetEventUIVisible(false);
                }
            }
        }

        public void Init()
        {
            _events.Clear();
            if (_concreteEvents == null)
            {
                _concreteEvents = new Dictionary<EventID, Event.IEvent>();
            }
            // FindObjectsInactive.Include also registers events on disabled objects, so an event
            // can be looked up before its object is enabled.
            var events = FindObjectsByType<Event.MonoBehaviourEventBase>(FindObjectsInactive.Include, FindObjectsSortMode.None);
            foreach(var ev in events)
            {
                // Dictionary.Add throws ArgumentException if two scene objects share an EventID,
                // so IDs must be unique within the scene.
                _events.Add(ev.EventID, ev);
            }

            foreach (var kp in _events)
            {
                _concreteEvents.Add(kp.Key, kp.Value);
                // Each event is initialised right after it is registered, in the table's
                // enumeration order.
                _concreteEvents[kp.Key].Init();
            }

            _onEventComplete = new Observable<EventID>();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public void ApplyPlayData()
        {
            foreach(var data in PlayData.I.EventData)
            {
                Ensure(data.EventID);
                // Saved states are applied in PlayData order; an ID that appears twice ends with
                // its last saved state.
                _concreteEvents[data.EventID].SetState(data.EventState);
            }
        }

        public void ResetSubject()
        {
            foreach(var ev in _concreteEvents)
            {
                ev.Value.ResetSubject();
            }
        }

        public CharacterID EventHeroine(EventID eventID)
        {
            return _concreteEvents[eventID].HeroineID();
        }

        public bool HaveAutoStartEvents<T>() where T : Event.IAutoStartEvent
        {
            // True when at least one registered event implements T.
            return _concreteEvents.Any(e => e.Value is T);
        }

        public CancellationToken SubscribeEventSkip()
        {
            // Returns the token of the singleton's current source, so every caller shares one
            // source and one SkipEvent cancels them all.
            _cancellationTokenSource = EventManager.I._cancellationTokenSource;

            return _cancellationTokenSource.Token;
        }

        public void UnsubscribeEventSkip()
        {
            // A cancelled source stays cancelled, so the source is swapped for a fresh one here;
            // later subscribers then get a token that is not already cancelled.
            if (_cancellationTokenSource?.Token == EventManager.I._cancellationTokenSource.Token)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }
        }

        public void SkipEvent()
        {
            _cancellationTokenSource.Cancel();
        }

        public void ActivateEvent(EventID eventID)
        {
            _concreteEvents[eventID].Activate();
        }

        public void DeactivateEvent(EventID eventID)
        {
            _concreteEvents[eventID].Deactivate();
        }

        /// <summary>
        /// Records the event ID before playback so SubscribeInterest can complete this event later.
        /// </summary>
        public async UniTask PlayEvent(EventID eventID)
        {
            IsEventMode = true;
            IsEventShowing = true;

            _playingEventID = eventID;

            Ensure(eventID);
            await _concreteEvents[eventID].Play();
        }

        /// <summary>
        /// Same as PlayEvent, but _playingEventID keeps its previous value.
        /// </summary>
        public async UniTask PlayGallery(EventID eventID)
        {
            IsEventMode = true;
            IsEventShowing = true;

            Ensure(eventID);
            await _concreteEvents[eventID].Play();
        }

        public async UniTask<bool> CompleteEvent(EventID eventID)
        {
            // An already complete event is not completed a second time: the popup is closed and
            // false tells the caller nothing changed.
            if(_concreteEvents[eventID].State == EventState.Complete)
            {
                PopupManager.I?.ClosePopup();

                return false;
            }
            
            await _concreteEvents[eventID].Complete();

            // The state is set to Complete before publishing, so subscribers already see the event
            // as Complete.
            SetEventState(eventID, EventState.Complete);

            _onEventComplete.Publish(eventID);

            PopupManager.I?.ClosePopup();

            return true;
        }

        public void SetEventState(EventID eventID, EventState state)
        {
            // TryGetValue makes an unknown ID a silent no-op instead of an exception.
            if(_concreteEvents.TryGetValue(eventID,out var ev))
            {
                ev.SetState(state);
            }
        }

        /// <summary>
        /// This parameterless overload does not touch any event; it only leaves event mode and
        /// event showing.
        /// </summary>
        public void ActivateEvent()
        {
            IsEventMode = false;
            IsEventShowing = false;
        }

        public bool KeyEvent<T>(EventID eventID) where T : Event.IAutoStartEvent
        {
            // Checks whether this particular event implements T; unlike HaveAutoStartEvents, it
            // looks at one ID only.
            return _concreteEvents[eventID] is T;
        }

        public void SubscribeInterest()
        {
            // Fire-and-forget: Forget discards the UniTask, so the bool result is not seen by the
            // caller.
            CompleteEvent(_playingEventID)
                .Forget();
        }

        public void UnsubscribeInterest()
        {
            Debug.Log("Unsubscri");
        }
    }
}
