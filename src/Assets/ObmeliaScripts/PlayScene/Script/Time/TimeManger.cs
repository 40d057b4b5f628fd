/*
 * Tracks the in-game day and time slot, advances them and announces each change through
 * observables. Init has to run first: it creates fresh observables and loads the day and time from
 * saved data. GoNextTime and GoNextDay set their "going" flag and stop if the matching prevent
 * flag is set. Otherwise they update the counters, await a UI animation, then publish the new
 * time, with ProcessDaily and ProcessTimely doing the per-day and per-slot work.
 * UpdatePreventGoNextTime ties both prevent flags and the skip button to whether an event is
 * playing.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class TimeManager : OdinSingleton<TimeManager>,IInitializable
    {
        [SerializeField]
        public TimeChangeUI _timeChangeUI;
        [SerializeField]
        public DayChangeUI _dayChangeUI;

        public Observable _onStartSleep;
        public Observable _onEndSleep;
        
        public Observable<TimeID> _onTimeChangeRequested;
        public Observable<TimeID> _onTimeChanged;
        public Observable<int> _onDayChanged;

        public bool _isGoingNextDay;
        public bool _isGoingNextTime;
        public bool _preventGoNextDay;
        public bool _preventGoNextTime;

        public IObservable OnStartSleep => _onStartSleep;
        public IObservable OnEndSleep => _onEndSleep;
        public IObservable<TimeID> OnTimeChangeRequested => _onTimeChangeRequested;
        public IObservable<TimeID> OnTimeChanged => _onTimeChanged;
        public IObservable<int> OnDayChanged => _onDayChanged;
        

        public int CurrentDay { get; set; }
        public DayOfWeek CurDate => GetDate(CurrentDay);
        public DayOfWeek GetDate(int day)
        {
            // Day 1 gives 0 (Sunday) and day 8 gives Sunday again. Day 0 or below gives a negative
            // value outside DayOfWeek's named members.
            return (DayOfWeek)((day - 1) % 7);
        }
        public TimeID CurrentTime { get; set; }
        // 現在の行動を終えた時に、次の時間、日に進む準備ができているかどうか。
        public bool IsGoingNextDay { get => _isGoingNextDay; set => _isGoingNextDay = value; }
        public bool IsGoingNextTime { get => _isGoingNextTime; set => _isGoingNextTime = value; }
        public bool PreventGoNextDay { get => _preventGoNextDay; set => _preventGoNextDay = value; }
        public bool PreventGoNextTime { get => _preventGoNextTime; set => _preventGoNextTime = value; }



        public void Init()
        {
            // ResetSubject replaces every observable, so anything subscribed before Init is left
            // on the old instances and receives nothing afterwards.
            ResetSubject();
            ApplyPlayData();
        }

        public void ResetSubject()
        {
            _onTimeChangeRequested = new Observable<TimeID>();
            _onTimeChanged = new Observable<TimeID>();
            _onDayChanged = new Observable<int>();

            _onStartSleep = new Observable();
            _onEndSleep = new Observable();
        }
        // Saveデータの時間と日にセットする
        public void ApplyPlayData()
        {
            var timeData = DataRepositoryManager.Instance.GetTimeData();
            // A saved day below 1 is raised to 1, and a saved time of None starts at Morning.
            CurrentDay = Math.Max(1, timeData.Day);
            CurrentTime = timeData.Time == TimeID.None ? TimeID.Morning : timeData.Time;
            
            IsGoingNextTime = false;
            IsGoingNextDay = false;
        }

        /// <summary>
        /// Because this is async void, callers cannot await the animation or know when the new time
        /// has been published.
        /// </summary>
        public async void GoNextDay(bool playTimeChangeSound = true)
        {
            IsGoingNextDay = true;

            // The request flag stays true even when blocked. UpdatePreventGoNextTime clears it
            // once the event ends.
            if (PreventGoNextDay) return;
            
            CurrentDay += 1;
            // Subscribers see the new day before daily processing runs, while CurrentTime still
            // holds the previous slot.
            _onDayChanged.OnNext(CurrentDay);
            
            DailyProcess();

            // CurrentTime is already Morning during the animation, but listeners only hear of it
            // afterwards.
            CurrentTime = TimeID.Morning;

            if (playTimeChangeSound)
            {
                await _dayChangeUI.PlayAnimationAndSound();
            }
            else
            {
                await _dayChangeUI.PlayAnimation();
            }
            
            _onTimeChanged.OnNext(CurrentTime);
            
        }

        public void DailyProcess()
        {
            // Unlike TimelyProcess, this sets its flag to true rather than clearing it.
            IsGoingNextDay = true;
            ProcessDaily();
        }

        public async void GoNextTime()
        {
            IsGoingNextTime = true;
            if (PreventGoNextTime) return;
            
            // Enum arithmetic gives the slot after the current one. When that is Max, the day's
            // last slot has been reached, so nothing changes and moving on is left to GoNextDay.
            var nextTime = CurrentTime + 1;
            if (nextTime == TimeID.Max)
            {
                IsGoingNextTime = false;
                return;
            }
            // Listeners get the target slot before the animation, while CurrentTime still holds
            // the old one.
            _onTimeChangeRequested.OnNext(nextTime);

            await _timeChangeUI.DoAnimation();

            CurrentTime = nextTime;
            
            _onTimeChanged.OnNext(CurrentTime);

            TimelyProcess();
        }

        public void TimelyProcess()
        {
            // Clearing the flag marks the time step as finished before the per-slot work runs.
            IsGoingNextTime = false;
            ProcessTimely();
        }

        public void RefreshTime()
        {
            // Republishes the unchanged time so listeners can redraw.
            _onTimeChanged.OnNext(CurrentTime);
        }
        
        #region AbilityOnOff

        public bool IsPreventGoNextTime()
        {
            return PreventGoNextTime;
        }
        
        public bool IsPreventGoNextDay()
        {
            return PreventGoNextDay;
        }

        // Time can't be skipped while an event plays; the time skip button follows
        public static void UpdatePreventGoNextTime()
        {
            if (Instance == null) return;
            // Prevention is on only while an EventManager exists and reports event mode.
            bool prevent = EventManager.Instance != null && EventManager.Instance.IsEventMode;
            // a skip asked during the event is dropped once it ends
            if (!prevent && Instance.PreventGoNextTime) Instance.IsGoingNextTime = Instance.IsGoingNextDay = false;
            Instance.PreventGoNextTime = prevent;
            Instance.PreventGoNextDay = prevent;
            // The CommonUIManager button is used when its _timeUI is set. Otherwise any TimeUI in
            // the scene is used, and if neither exists no button changes.
            if (CommonUIManager.Instance != null && CommonUIManager.Instance._timeUI != null)
                CommonUIManager.Instance.SetActiveTimeSkipButton(!prevent);
            else if (FindObjectOfType<TimeUI>() is { } timeUI)
                timeUI.SetActiveSkipButton(!prevent);
        }

        public bool Empty()
        {
            return false;
        }

        #endregion



    }
}
