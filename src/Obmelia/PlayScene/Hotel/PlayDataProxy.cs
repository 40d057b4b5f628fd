/*
 * Observable hotel play data. ProxyValue wraps one value and calls its listeners with the new
 * value; PlayDataProxy is the shared singleton holding the day count, city index, tutorial state,
 * dish-washer need, and per-washer and per-guest lists, each value a ProxyValue that code can read
 * and listen to.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Hotel
{
    public enum TutorialStageState { None, Running, Complete }

    // A play-data value that tells its listeners when it changes.
    public class ProxyValue<T>
    {
        public T _value;
        public event Action<T> _callbacks;

        public ProxyValue(T value = default) => _value = value;

        public T Value
        {
            get => _value;
            set
            {
                // Setting an equal value, by the type's default comparer, notifies no one; setting
                // false twice in a row notifies once.
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                UpdateValue();
            }
        }

        public void AddCallback(Action<T> callback) => _callbacks += callback;

        // tells the listeners the current value again
        public void UpdateValue() => _callbacks?.Invoke(_value);

        /// <summary>
        /// Stores and notifies even when the value is unchanged, for listeners that must redraw
        /// anyway.
        /// </summary>
        public void SetValueAndForceNotify(T value)
        {
            _value = value;
            UpdateValue();
        }
    }

    // The hotel's play data, shared by its sectors and staff.
    public class PlayDataProxy : Singleton<PlayDataProxy>
    {

        /// <summary>
        /// Days are counted from 1; the dish washer starts out needing a run.
        /// </summary>
        public readonly ProxyValue<int> DayCount = new(1);
        public readonly ProxyValue<int> CityIndex = new();
        public readonly ProxyValue<TutorialStageState> TutorialStageState = new();
        public readonly ProxyValue<bool> NeedDishWasherRun = new(true);
        public readonly List<DishWasherData> MentalBreakDishWasherData = new();
        public readonly List<GuestData> GuestDatas = new();

        public class DishWasherData
        {
            public readonly ProxyValue<bool> Exposure = new();
        }

        public class GuestData
        {
            public LocalizedName Occupation;
            public readonly ProxyValue<bool> TodaySpawn = new();
        }

        public struct LocalizedName
        {
            public string Key;

            public string UnLocalized() => Key;
        }
    }
}
