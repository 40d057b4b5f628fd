/*
 * Two observer lists: Observable calls parameterless actions, while Observable<T> keeps a last
 * value and passes each new one to its observers when it is set. Subscribe refuses null and any
 * Observer already in the list, comparing references. Notify walks a copy of the list, so
 * observers may subscribe or unsubscribe during a call without breaking the loop.
 */
using System;
using System.Collections.Generic;

namespace Obmelia
{
    public class Observable : IObservable, IObserveSubject
    {
        public List<Observer> _observers = new();

        public bool Subscribe(Observer newObserver)
        {
            if (newObserver == null || _observers.Contains(newObserver)) return false;
            _observers.Add(newObserver);
            return true;
        }

        /// <summary>
        /// Each call wraps the action in a new Observer, so subscribing the same action twice adds
        /// it twice. The method name becomes the Observer's name.
        /// </summary>
        public bool Subscribe(Action action) => Subscribe(new Observer { _name = action.Method.Name, _action = action });

        /// <summary>
        /// Removes every observer with that name, including ones from other actions whose methods
        /// share it.
        /// </summary>
        public bool Unsubscribe(string observerName) => _observers.RemoveAll(o => o.Name == observerName) > 0;

        public bool Unsubscribe(Observer observer) => _observers.Remove(observer);

        public bool Notify()
        {
            foreach (var observer in _observers.ToArray())
                observer._action?.Invoke();
            // Reports whether anyone is subscribed after the calls, not whether an action ran.
            return _observers.Count > 0;
        }

        public void Reset() => _observers.Clear();

        public void OnNext() => Notify();

        // The value is not passed on: plain observers take no argument
        public void OnNext(object value) => Notify();

        // Raises the event too (DragManager uses it for drag begin/end)
        public void OnError() => Notify();
    }

    public class Observable<T> : IObservable<T>, IObserveSubject<T>
    {
        public List<Observer<T>> _observers = new();

        public T _value;

        // The last value; setting it notifies the observers
        public T Value
        {
            get => _value;
            set
            {
                _value = value;
                // Setting an equal value still notifies.
                Notify(value);
            }
        }

        public bool Subscribe(Observer<T> newObserver)
        {
            if (newObserver == null || _observers.Contains(newObserver)) return false;
            _observers.Add(newObserver);
            return true;
        }

        public bool Subscribe(Action<T> action) => Subscribe(new Observer<T> { _name = action.Method.Name, _action = action });

        public bool Unsubscribe(string observerName) => _observers.RemoveAll(o => o.Name == observerName) > 0;

        public bool Unsubscribe(Observer<T> observer) => _observers.Remove(observer);

        public bool Notify(T value)
        {
            foreach (var observer in _observers.ToArray())
                observer._action?.Invoke(value);
            return _observers.Count > 0;
        }

        public void Reset() => _observers.Clear();

        public void OnNext(T value) => Value = value;

        public void Publish(T value) => Value = value;

        public void Clear() => Reset();

        /// <summary>
        /// Only the observers are dropped; the last value stays.
        /// </summary>
        public void Dispose() => Reset();
    }
}
