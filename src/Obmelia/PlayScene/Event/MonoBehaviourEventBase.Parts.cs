using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // What the event driver (EventManager) asks of every event
    public interface IEvent
    {
        EventState State { get; }
        bool CanSet { get; }
        void Init();
        void SetState(EventState state);
        void ResetSubject();
        CharacterID HeroineID();
        bool Activate();
        bool Deactivate();
        UniTask Play();
        UniTask<bool> Complete();
    }

    // Markers: starts by itself when its condition holds / starts when the player goes to sleep / a heroine's story
    public interface IAutoStartEvent { }
    public interface ISleepStart { }
    public interface IHeroineEvent { CharacterID HeroineID { get; } }
    // starts when the player enters the spot T
    public interface ISpotEnterStart<T> { }

    // The shared behaviour of events: activation list, saved state, and the default play, the Utage label named after the event
    public static class EventPlayer
    {
        /// <summary>
        /// The order decides HeroineOf: the first name found in the type name wins.
        /// </summary>
        static readonly CharacterID[] Heroines = { CharacterID.Asami, CharacterID.Mio, CharacterID.Takane };

        /// <summary>
        /// Returns false and records nothing when no EventManager exists.
        /// </summary>
        public static bool Activate(EventID eventID)
        {
            if (EventManager.Instance == null) return false;
            EventManager.Instance.AddActivated(eventID);
            return true;
        }

        public static bool Deactivate(EventID eventID)
        {
            if (EventManager.Instance == null) return false;
            EventManager.Instance.RemoveActivated(eventID);
            return true;
        }

        /// <summary>
        /// Matches on the type name containing the enum name, so a class whose name contains Mio
        /// gives CharacterID.Mio. With no match it gives default(CharacterID).
        /// </summary>
        public static CharacterID HeroineOf(object ev) =>
            Heroines.FirstOrDefault(id => ev.GetType().Name.Contains(id.ToString()));

        // Plays the event's scenario; a played (non-gallery) event completes, and its gallery scene opens
        public static async UniTask PlayScenario(EventID eventID, bool isGallery, string galleryName = null)
        {
            var scenario = ScenarioManager.Instance;
            // Without a ScenarioManager, no scenario plays, but the event still finishes below.
            if (scenario != null) await scenario.StartScenario(eventID.ToString());
            if (galleryName != null && scenario != null) scenario.EnableGalleryScene(galleryName);
            // the event mode ends before the completion is announced (time skipping reads it)
            EventManager.Instance?.ActivateEvent();
            // Only outside the gallery: the event leaves the activated list before its completion
            // is awaited.
            if (!isGallery && EventManager.Instance != null)
            {
                EventManager.Instance.RemoveActivated(eventID);
                await EventManager.Instance.CompleteEvent(eventID);
            }
        }
    }

    public abstract partial class MonoBehaviourEventBase
    {

        // Shown in the gallery: the event's name and what starts it
        public string Condition;
        public string NameStringValue;
        [SerializeField] public Animator _animator;
        public string _playerName;

        /// <summary>
        /// The state is kept by EventManager under EventID, not on this component. Init must set
        /// EventID before this is read.
        /// </summary>
        public EventState State => EventManager.LoadState(EventID);

        public void Init() => Init(EventID);

        /// <summary>
        /// Whether this is a gallery replay depends only on a GallerySceneHandler existing.
        /// </summary>
        public UniTask Play() => Play(IsGallery());

        public void SetState(EventState state) => EventManager.SaveState(EventID, state);

        public virtual void ResetSubject() { }

        public virtual CharacterID HeroineID() => EventPlayer.HeroineOf(this);

        public bool ActivateDefault() => EventPlayer.Activate(EventID);

        public bool DeactivateDefault() => EventPlayer.Deactivate(EventID);

        public UniTask PlayScenario(bool isGallery) => EventPlayer.PlayScenario(EventID, isGallery, GalleryName);

        #region Helpers of the scene events

        // Takes the event's ID; its scene objects stay hidden until it plays
        public UniTask Setting(EventID eventID)
        {
            // Only stores the ID. It returns a finished task so it can be awaited like the other
            // steps.
            EventID = eventID;
            return UniTask.CompletedTask;
        }

        public bool Activation() => ActivateDefault();

        public bool Deactivation() => DeactivateDefault();

        // Fades into the event's scene and plays it
        public async UniTask InitializeFade(bool isGallery)
        {
            // The object is switched on before the scenario, so the scene's objects show while it
            // plays.
            gameObject.SetActive(true);
            await PlayScenario(isGallery);
        }

        // The scene objects that follow the time of day take the current time again
        public UniTask RefreshGameObjects(GameObject[] objects)
        {
            // A null array and null entries are skipped. Inactive children are searched too
            // (true), so hidden objects also take the time.
            foreach (var go in objects ?? System.Array.Empty<GameObject>())
                if (go != null)
                    foreach (var refresh in go.GetComponentsInChildren<ITimelyRefresh>(true)) refresh.RefreshTimely();
            return UniTask.CompletedTask;
        }

        #endregion
    }

    public abstract partial class EventBase
    {

        public EventState State => EventManager.LoadState(EventID);

        public void Init() => Init(EventID);

        /// <summary>
        /// Uses the same gallery test as MonoBehaviourEventBase.IsGallery.
        /// </summary>
        public UniTask Play() => Play(GallerySceneHandler.Instance != null);

        public void SetState(EventState state) => EventManager.SaveState(EventID, state);

        public virtual void ResetSubject() { }

        public virtual CharacterID HeroineID() => EventPlayer.HeroineOf(this);
    }

    public static class EventIDTexts
    {
        /// <summary>
        /// Builds the key from the ID, for example EVENT_X_CONDITION for an ID named X.
        /// </summary>
        public static string Condition(this EventID id) => LocalizeManager.LocalizeText($"EVENT_{id}_CONDITION");
        public static string NameStringValue(this EventID id) => id.Name();
    }

    // The gallery replays events: completion there only checks whether all were seen; leaving the gallery cancels a replay
    public class GalleryController
    {
        public static GalleryController Instance { get; } = new();

        public static bool AllEventCompleted { get; private set; }

        /// <summary>
        /// Outside the gallery, CancellationToken.None is returned, so a replay there is never
        /// cancelled through this token.
        /// </summary>
        public CancellationToken GetGalleryCts() => GallerySceneHandler.Instance != null ? GallerySceneHandler.Instance.destroyCancellationToken : CancellationToken.None;

        /// <summary>
        /// False when no EventManager exists. With no events at all, All answers true.
        /// </summary>
        public static void CheckAllEventCompleted() =>
            AllEventCompleted = EventManager.Instance != null && EventManager.Instance._concreteEvents.Values.All(e => e.State == EventState.Complete);
    }
}

namespace Obmelia.PlayScene.Event
{
    // An event that is only its scenario (the label named after the event)
    public class ScenarioEvent : EventBase { }
}

namespace Obmelia.PlayScene.Event
{
    public enum EventStatus { Before, Doing, After }

    // Where an event stands in the world: not yet, running, or done (per heroine for the couple events)
    public static class WorldEventManager
    {
        /// <summary>
        /// Static and not saved, so it lasts until the app ends. A pair is stored once and never
        /// removed.
        /// </summary>
        static readonly HashSet<(EventID, CharacterID)> CoupleEventEnds = new();

        /// <summary>
        /// Complete wins over activated. With no manager, the answer is Before.
        /// </summary>
        public static EventStatus IsHavingEvent(EventID eventID)
        {
            var events = EventManager.Instance;
            if (events == null) return EventStatus.Before;
            if (events.GetState(eventID) == EventState.Complete) return EventStatus.After;
            return events.IsActivated(eventID) ? EventStatus.Doing : EventStatus.Before;
        }

        /// <summary>
        /// A recorded end for this heroine answers After even while the shared event is not
        /// complete.
        /// </summary>
        public static EventStatus IsHavingEvent(EventID eventID, CharacterID characterID) =>
            CoupleEventEnds.Contains((eventID, characterID)) ? EventStatus.After : IsHavingEvent(eventID);

        public static void SetCoupleEventEnd(EventID eventID, CharacterID characterID) => CoupleEventEnds.Add((eventID, characterID));
    }

    // A line of the event's text in the dialogue window; it waits until the player clicks it away
    public static class MessageBox
    {
        public static async UniTask SkipableWait(string text, bool isGallery = false)
        {
            // Without a CommonUIManager, this returns at once and no text is shown.
            if (CommonUIManager.Instance != null) await CommonUIManager.Instance.StartDialogue(new DialogueData(string.Empty, text));
        }

        /// <summary>
        /// The same wait as SkipableWait.
        /// </summary>
        public static UniTask LongWait(string text) => SkipableWait(text);
    }
}
