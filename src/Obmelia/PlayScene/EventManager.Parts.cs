using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene.CommonUI;

namespace Obmelia.PlayScene
{
    // The event driver's other half: the message bus the world objects share, event states kept in the play data,
    // and the HUD hidden while an event plays.
    public partial class EventManager : ISubscriber
    {
        /// <summary>
        /// Inside this class, EventKey means this nested enum, not Obmelia.PlayScene.EventKey.
        /// </summary>
        public enum EventKey
        {
            OnMessyRoutineCleaned,
            OnMiniGameFinished,
        }

        public static EventManager I => Instance;

        public bool IsEventShowing { get; set; }

        #region Message bus

        /// <summary>
        /// Keys are boxed enums, and Enum equality checks the type, so equal numbers from different
        /// enums are separate keys.
        /// </summary>
        static readonly Dictionary<Enum, List<(Delegate handler, object owner)>> Handlers = new();

        public static readonly KeyedNotifier<ItemID> ItemUpdateNotifier = new();

        /// <summary>
        /// A null owner is never swept as destroyed; only Unsubscribe(key, null) removes such
        /// handlers.
        /// </summary>
        public static void Subscribe(Enum key, Delegate handler, object owner = null)
        {
            if (!Handlers.TryGetValue(key, out var list)) Handlers[key] = list = new();
            list.Add((handler, owner));
        }

        public static void Unsubscribe(Enum key, object owner)
        {
            // Removes every handler of that owner under this key, not just one.
            if (Handlers.TryGetValue(key, out var list)) list.RemoveAll(h => h.owner == owner);
        }

        /// <summary>
        /// Registered without an owner, so only Unsubscribe(key, null) removes it.
        /// </summary>
        public static void AddEvent(Enum key, Action handler) => Subscribe(key, handler);

        public static void BroadCastEvent(Enum key, object arg) => Notify(key, arg);

        // Calls the handlers of the key; a handler without parameters is called without the argument
        public static void Notify(Enum key, object arg = null)
        {
            if (!Handlers.TryGetValue(key, out var list)) return;
            // owners destroyed with their scene are gone
            list.RemoveAll(h => h.owner is UnityEngine.Object o && o == null);
            // A copy is iterated, so handlers may change the list while they run.
            foreach (var (handler, _) in list.ToArray())
            {
                // DynamicInvoke wraps a handler's exception in TargetInvocationException; a
                // handler of two or more parameters throws.
                if (handler.Method.GetParameters().Length == 0) handler.DynamicInvoke();
                else handler.DynamicInvoke(arg);
            }
        }

        public class KeyedNotifier<T>
        {
            /// <summary>
            /// Handlers here are never removed and are not checked for destroyed owners.
            /// </summary>
            readonly Dictionary<Enum, List<Action<T>>> _handlers = new();

            public void Subscribe(Enum key, Action<T> handler)
            {
                if (!_handlers.TryGetValue(key, out var list)) _handlers[key] = list = new();
                list.Add(handler);
            }

            public void Notify(Enum key, T value)
            {
                if (_handlers.TryGetValue(key, out var list))
                    foreach (var handler in list.ToArray()) handler(value);
            }
        }

        #endregion

        public void SubscribeObserver()
        {
            // If MiniGameManager.Instance is null, nothing subscribes and mini-game clears are not
            // relayed.
            MiniGameManager.Instance?.OnMiniGameClear.Subscribe(new Observer<MiniGameID>
                { _name = nameof(EventManager), _action = id => Notify(EventKey.OnMiniGameFinished, id) });
        }

        // An event found in the scene, or a plain event class, joins the driver
        public void Register(EventID eventID, Event.IEvent ev)
        {
            // The dictionary is created on first use; a second registration for the same ID
            // replaces the first.
            _concreteEvents ??= new Dictionary<EventID, Event.IEvent>();
            _concreteEvents[eventID] = ev;
        }

        // An event without its own class in the scene plays as its scenario
        public void Ensure(EventID eventID)
        {
            // An event that is already registered is never replaced by a scenario event.
            if (_concreteEvents == null || !_concreteEvents.ContainsKey(eventID))
                Register(eventID, new Event.ScenarioEvent { EventID = eventID });
        }

        public bool IsActivated(EventID eventID) => _activateEvents != null && _activateEvents.Contains(eventID);

        /// <summary>
        /// Returns EventState.None when the save data has no record for the event.
        /// </summary>
        public EventState GetState(EventID eventID) => LoadState(eventID);

        // Activated events wait for their trigger; the list is what GameManager and the heroine bubbles read
        public void AddActivated(EventID eventID)
        {
            _activateEvents ??= new List<EventID>();
            // Adding the same ID again changes nothing.
            if (!_activateEvents.Contains(eventID)) _activateEvents.Add(eventID);
        }

        /// <summary>
        /// Does nothing when the list was never created.
        /// </summary>
        public void RemoveActivated(EventID eventID) => _activateEvents?.Remove(eventID);

        // The saved state of an event (event repository of the save data)
        public static EventState LoadState(EventID eventID) => DataRepositoryManager.Instance.GetEventData(eventID)?.State ?? EventState.None;

        public static void SaveState(EventID eventID, EventState state)
        {
            var dto = DataRepositoryManager.Instance.GetEventData(eventID);
            // Events without a saved record are not written.
            if (dto == null) return;
            dto.State = state;
            // CompleteDay is stamped only for Complete; other states keep the earlier day.
            if (state == EventState.Complete) dto.CompleteDay = DataRepositoryManager.Instance.GetTimeData().Day;
            DataRepositoryManager.Instance.UpdateEventData(dto);
        }

        // The event mode hides the bottom bar and holds the time (its skip button follows)
        void SetEventUIVisible(bool isEventMode)
        {
            var ui = CommonUIManager.Instance;
            // The bottom buttons hide in event mode and come back when it ends.
            if (ui != null) ui.SetActiveBottomButton(!isEventMode);
            // Called even when there is no UI manager, so the time hold still updates.
            TimeManager.UpdatePreventGoNextTime();
        }
    }
}
