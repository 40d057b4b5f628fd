using System.Collections.Generic;

namespace Obmelia
{
    public class Observable : IObservable, IObserveSubject
    {
        public List<Observer> _observers;

        public bool Subscribe(Observer newObserver) => true;

        public bool Unsubscribe(string observerName) => true;

        public bool Unsubscribe(Observer observer) => true;

        public bool Notify() => true;

        public void Reset() { }
    }

    public class Observable<T> : IObservable<T>, IObserveSubject<T>
    {
        public List<Observer<T>> _observers;

        public bool Subscribe(Observer<T> newObserver) => true;

        public bool Unsubscribe(string observerName) => true;

        public bool Unsubscribe(Observer<T> observer) => true;

        public bool Notify(T value) => true;

        public void Reset() { }
    }
}
