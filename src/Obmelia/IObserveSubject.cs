/*
 * Owner side of an observer subject: add or remove observers and notify them, with or without a
 * value.
 */
namespace Obmelia
{
    public interface IObserveSubject
    {
        bool Subscribe(Observer newObserver);
        bool Unsubscribe(Observer observer);
        bool Notify();
    }

    public interface IObserveSubject<T>
    {
        bool Subscribe(Observer<T> newObserver);
        bool Unsubscribe(Observer<T> observer);
        bool Notify(T value);
    }
}
