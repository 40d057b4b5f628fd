using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The clock's views for other parts, the save of the day and time, and the time/day processes
    // handed to the play scene's managers (PlayManager's list, in phase order).
    public partial class TimeManager : ISubscriber
    {
        public readonly struct TimeView
        {
            public readonly TimeID ID;
            public readonly int Day;
            public TimeView(TimeID id, int day) { ID = id; Day = day; }
        }

        public enum Clock { Global, Local }

        public static TimeID CurrentTimeID => Instance != null ? Instance.CurrentTime : TimeID.Morning;
        // The time the world shows; the local clock follows it (no separate clock per spot)
        public static TimeID GlobalCurrentTime => CurrentTimeID;
        public static Clock LocalCurrentTime => Clock.Local;

        public TimeView Time => new(CurrentTime, CurrentDay);

        public bool IsWeekend => CurDate is DayOfWeek.Saturday or DayOfWeek.Sunday;

        // Calls the handler with the new time on each change; disposing the handle stops it
        public IDisposable Observe(Clock clock, Func<TimeID, UniTask> handler)
        {
            var observer = new Observer<TimeID> { _name = $"{clock}{handler.GetHashCode()}", _action = t => handler(t).Forget() };
            _onTimeChanged.Subscribe(observer);
            return new Unsubscriber(() => _onTimeChanged.Unsubscribe(observer));
        }

        public IDisposable Observe(Clock clock, Action<TimeID> handler) => Observe(clock, t => { handler(t); return UniTask.CompletedTask; });

        public class Unsubscriber : IDisposable
        {
            public Action _dispose;
            public Unsubscriber(Action dispose) => _dispose = dispose;
            public void Dispose() { _dispose?.Invoke(); _dispose = null; }
        }

        public void SubscribeObserver()
        {
            // the new time is kept in the save data; a day change ends when the morning is shown
            _onTimeChanged.Subscribe(new Observer<TimeID> { _name = nameof(SaveTime), _action = _ => { SaveTime(); IsGoingNextDay = PreventGoNextDay && IsGoingNextDay; } });
            if (EventManager.Instance != null && EventManager.Instance.OnEventComplete != null)
                EventManager.Instance.OnEventComplete.Subscribe(new Observer<EventID> { _name = nameof(TimeManager), _action = _ => UpdatePreventGoNextTime() });
        }

        // The next-time button asks for the next slot; past the night the player sleeps until the next morning
        public void SkipTime(TimeID to)
        {
            if (to >= TimeID.Max) Sleep().Forget();
            else if (to > CurrentTime) GoNextTime();
        }

        // The activated sleep events play first, then the next day comes
        public async UniTask Sleep()
        {
            _onStartSleep.OnNext();
            var events = EventManager.Instance;
            if (events != null && events._concreteEvents != null && events.ActivateEvents != null)
                foreach (var id in events.ActivateEvents.ToList())
                    if (events._concreteEvents.TryGetValue(id, out var ev) && ev is Event.ISleepStart)
                    {
                        await events.PlayEvent(id);
                        events.ActivateEvent(); // its play is over (a treasure night completes itself in event mode)
                    }
            GoNextDay();
            await UniTask.WaitUntil(() => !IsGoingNextDay || PreventGoNextDay || this == null);
            _onEndSleep.OnNext();
        }

        static IEnumerable<MonoBehaviour> Managers =>
            PlayManager.Instance != null ? PlayManager.Instance._managers.Where(m => m != null && m != Instance) : Enumerable.Empty<MonoBehaviour>();

        public void ProcessTimely()
        {
            foreach (var manager in Managers.ToList())
            {
                if (manager is ITimelyProcess process) process.TimelyProcess();
                if (manager is ITimelyRefresh refresh) refresh.RefreshTimely();
            }
        }

        public void ProcessDaily()
        {
            foreach (var manager in Managers.ToList())
            {
                if (manager is IDailyProcess process) process.DailyProcess();
                if (manager is IDailyRefresh dailyRefresh) dailyRefresh.RefreshDaily();
                else if (manager is ITimelyRefresh refresh) refresh.RefreshDaily();
            }
        }

        public void SaveTime()
        {
            var data = DataRepositoryManager.Instance.GetTimeData();
            data.Day = CurrentDay;
            data.Time = CurrentTime;
            DataRepositoryManager.Instance.UpdateTimeData(data);
        }
    }
}
