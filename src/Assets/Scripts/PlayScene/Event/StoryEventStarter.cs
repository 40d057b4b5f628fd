using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // Starts the auto-start events when their moment comes: going to sleep (ISleepStart) or entering a spot
    // (ISpotEnterStart<T>). An event starts once: while it is not complete, its own condition (CanSet) holds
    // and it lets itself be activated. Sleep events wait in the driver's list; TimeManager.Sleep plays them.
    public class StoryEventStarter : MonoBehaviour, IInitializable, ISubscriber
    {
        // Sleep events whose own condition is always true wait for their step of the story
        public static readonly Dictionary<EventID, Func<bool>> StoryConditions = new()
        {
            { EventID.TreasureEvent01_3, () => MissionManager.Instance != null && MissionManager.Instance.HasFinished(MissionID.Treasure_Fix_Ema) },
            // the treasure nights follow one another, a night apart
            { EventID.TreasureEvent01_5, () => EventManager.LoadState(EventID.TreasureEvent01_3) == EventState.Complete },
            { EventID.TreasureEvent02_1, () => EventManager.LoadState(EventID.TreasureEvent01_5) == EventState.Complete },
            { EventID.TreasureEvent02_2, () => EventManager.LoadState(EventID.TreasureEvent02_1) == EventState.Complete },
            { EventID.TreasureEvent02_3, () => EventManager.LoadState(EventID.TreasureEvent02_2) == EventState.Complete },
            { EventID.TreasureEvent02_4, () => EventManager.LoadState(EventID.TreasureEvent02_3) == EventState.Complete },
            { EventID.Mio_Wish, () => GameSystem.Favors.Get(CharacterID.Mio) >= 100 },
            { EventID.playerwish, () => CostManager.Instance != null && CostManager.Instance.GetHaveAmount(CostID.Vitality) * 2 < CostManager.Instance.GetMaxAmount(CostID.Vitality) },
            { EventID.JULIA_JELLYFISH_TALK, () => EventManager.LoadState(EventID.JULIA_STARTED) == EventState.Complete },
        };

        // The general chore events: plain events that play once, the first time their chore's record says it is done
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
                : Events._concreteEvents.Where(e => e.Value is T && e.Value is IAutoStartEvent && e.Value.State != EventState.Complete).ToList();

        static bool CanStart(EventID id, IEvent ev) =>
            ev.CanSet && (!StoryConditions.TryGetValue(id, out var condition) || condition()) && ev.Activate();

        // One sleep event a night: the first waiting one whose condition holds
        public void ActivateSleepEvent()
        {
            if (this == null || Waiting<ISleepStart>().Any(e => Events.IsActivated(e.Key))) return;
            foreach (var (id, ev) in Waiting<ISleepStart>())
            {
                if (!CanStart(id, ev)) continue;
                Events.AddActivated(id);
                Debug.Log($"Sleep event waiting: {id}");
                return;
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
                return;
            }
        }

        // A sleep event that played without completing itself is done once the morning comes
        public async UniTask FinishSleepEvents()
        {
            if (this == null || Events == null) return;
            foreach (var id in Events.ActivateEvents.ToList())
            {
                if (!Events._concreteEvents.TryGetValue(id, out var ev) || ev is not ISleepStart || ev is not IAutoStartEvent) continue;
                Events.RemoveActivated(id);
                Events.ActivateEvent();
                if (ev.State != EventState.Complete) await Events.CompleteEvent(id);
            }
        }

        // The first entry into a spot plays its event; a played event is complete, so it never plays twice
        public async UniTask PlaySpotEvent(SpotID spotID)
        {
            if (this == null) return;
            foreach (var (id, ev) in Waiting<object>())
            {
                if (!EntersWith(ev, spotID) || !CanStart(id, ev)) continue;
                Debug.Log($"Spot event: {id}");
                await Events.PlayEvent(id);
                Events.ActivateEvent();
                Events.RemoveActivated(id);
                if (ev.State != EventState.Complete) await Events.CompleteEvent(id);
                ev.Deactivate();
                return;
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
