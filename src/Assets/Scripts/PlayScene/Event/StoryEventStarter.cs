using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // Starts the events by their markers when their moment comes: going to sleep (ISleepStart) or entering a spot
    // (ISpotEnterStart<T>). An event starts while it is not complete, its own condition (CanSet) holds and it lets
    // itself be activated; every such event of the moment starts. Sleep events wait in the driver's list; TimeManager.Sleep plays them.
    public class StoryEventStarter : MonoBehaviour, IInitializable, ISubscriber
    {
        // The general chore events: plain events that play once their chore is done, as their own lines say
        // ("……ふう。なかなかキレイになったわね。" DoLightHouseCleaning.cs:26, DoBeachCleaning.cs:26, DoShrineCleaning.cs:26)
        public static readonly Dictionary<EventID, (Func<EventBase> create, Func<bool> choreDone)> ChoreEvents = new()
        {
            { EventID.DoBeachCleaning, (() => new DoBeachCleaning(), () => DataRepositoryManager.Instance.GetBeachCleaningData().CleanCompleted) },
            { EventID.DoShrineCleaning, (() => new DoShrineCleaning(), () => DataRepositoryManager.Instance.GetShrineCleaningData().CleanCompleted) },
            { EventID.DoLightHouseCleaning, (() => new DoLightHouseCleaning(), () => DataRepositoryManager.Instance.GetLighthouseCleaningData().CleanCompleted) },
        };

        static EventManager Events => EventManager.Instance;

        public void Init()
        {
            if (Events == null) return;
            foreach (var (id, chore) in ChoreEvents)
            {
                var ev = chore.create();
                ev.Init(id);
                Events.Register(id, ev);
            }
        }

        public void SubscribeObserver()
        {
            TimeManager.Instance?.OnStartSleep.Subscribe(new Observer { _name = nameof(StoryEventStarter), _action = ActivateSleepEvent });
            TimeManager.Instance?.OnEndSleep.Subscribe(new Observer { _name = nameof(StoryEventStarter), _action = () => FinishSleepEvents().Forget() });
            TimeManager.Instance?.OnTimeChanged.Subscribe(new Observer<TimeID> { _name = nameof(StoryEventStarter), _action = _ => PlayChoreEvents().Forget() });
            SpotManager.Instance?.OnSpotEnter.Subscribe(new Observer<SpotID> { _name = nameof(StoryEventStarter), _action = id => PlaySpotEvent(id).Forget() });
        }

        static IEnumerable<KeyValuePair<EventID, IEvent>> Waiting<T>() =>
            Events == null || Events._concreteEvents == null
                ? Enumerable.Empty<KeyValuePair<EventID, IEvent>>()
                : Events._concreteEvents.Where(e => e.Value is T && e.Value.State != EventState.Complete).ToList();

        static bool CanStart(IEvent ev) => ev.CanSet && ev.Activate();

        // At bedtime every waiting sleep event whose condition holds is activated (Asami asleep, the nights, the favour stories)
        public void ActivateSleepEvent()
        {
            if (this == null) return;
            foreach (var (id, ev) in Waiting<ISleepStart>())
            {
                if (Events.IsActivated(id) || !CanStart(ev)) continue;
                Events.AddActivated(id);
                Debug.Log($"Sleep event waiting: {id}");
            }
        }

        // When time passes after a chore is done, its event plays (while its own condition holds)
        public async UniTask PlayChoreEvents()
        {
            if (this == null || Events == null || Events.IsEventMode) return;
            foreach (var (id, chore) in ChoreEvents)
            {
                var ev = Events._concreteEvents[id];
                if (ev.State == EventState.Complete || !chore.choreDone() || !ev.CanSet) continue;
                Debug.Log($"Chore event: {id}");
                await Events.PlayEvent(id);
            }
        }

        // A sleep event that played without completing itself is done once the morning comes
        public async UniTask FinishSleepEvents()
        {
            if (this == null || Events == null) return;
            foreach (var id in Events.ActivateEvents.ToList())
            {
                if (!Events._concreteEvents.TryGetValue(id, out var ev) || ev is not ISleepStart) continue;
                Events.RemoveActivated(id);
                Events.ActivateEvent();
                if (ev.State != EventState.Complete) await Events.CompleteEvent(id);
            }
        }

        // Entering a spot plays its events; a played event is complete, so it never plays twice
        public async UniTask PlaySpotEvent(SpotID spotID)
        {
            if (this == null) return;
            foreach (var (id, ev) in Waiting<IAutoStartEvent>())
            {
                if (!EntersWith(ev, spotID) || !CanStart(ev)) continue;
                Debug.Log($"Spot event: {id}");
                await Events.PlayEvent(id);
                Events.ActivateEvent();
                Events.RemoveActivated(id);
                if (ev.State != EventState.Complete) await Events.CompleteEvent(id);
                ev.Deactivate();
            }
        }

        // ISpotEnterStart<T>: T is the spot's class (or a class named like the spot)
        static bool EntersWith(IEvent ev, SpotID spotID)
        {
            var spots = SpotManager.Instance != null ? SpotManager.Instance._spots : null;
            foreach (var type in ev.GetType().GetInterfaces())
            {
                if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(ISpotEnterStart<>)) continue;
                var spotType = type.GetGenericArguments()[0];
                if (spots != null && spots.TryGetValue(spotID, out var spot) && spot != null) return spotType.IsInstanceOfType(spot);
                return spotType.Name == spotID.ToString();
            }
            return false;
        }
    }
}
