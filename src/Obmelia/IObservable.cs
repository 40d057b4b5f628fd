namespace Obmelia
{
    // The subscribe side of an Observable, handed out by managers (the notify side stays with the owner).
    public interface IObservable
    {
        bool Subscribe(Observer newObserver);
        bool Unsubscribe(string observerName);
        bool Unsubscribe(Observer observer);
    }

    /// <summary>
    /// The typed subscribe side: its observers take a value of type T.
    /// </summary>
    public interface IObservable<T>
    {
        bool Subscribe(Observer<T> newObserver);
        bool Unsubscribe(string observerName);
        bool Unsubscribe(Observer<T> observer);
    }
}
