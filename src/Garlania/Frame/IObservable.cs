/*
 * Observer contract: an observable adds, removes, clears and notifies its observers, and
 * IObserver.Update receives the observable that notified it.
 */
using System;

namespace Garlania.Frame
{
    public interface IObservable
    {
        void AddObserver(IObserver observer);
        void RemoveObserver(IObserver observer);
        void ClearObservers();
        void NotifyToObserver();
    }

    public interface IObserver
    {
        void Update(IObservable observerable);
    }
}
