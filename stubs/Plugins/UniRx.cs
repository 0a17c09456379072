// Stand-in for the UniRx calls the project makes (Unit, Subscribe, OnClickAsObservable, and the long-press trigger it uses) (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public static class ObservableExtensions
    {
        /// <summary>Calls onNext for every value the source sends, until the returned handle is disposed.</summary>
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }

        private sealed class ActionObserver<T> : IObserver<T>
        {
            private readonly Action<T> onNext;

            public ActionObserver(Action<T> onNext)
            {
                this.onNext = onNext;
            }

            public void OnNext(T value)
            {
                onNext(value);
            }

            public void OnError(Exception error)
            {
                throw error;
            }

            public void OnCompleted()
            {
            }
        }
    }

    /// <summary>The observers of one source, each until it unsubscribes.</summary>
    internal sealed class UnitSubject : IObservable<Unit>
    {
        private readonly List<IObserver<Unit>> observers = new List<IObserver<Unit>>();

        public IDisposable Subscribe(IObserver<Unit> observer)
        {
            observers.Add(observer);
            return new Subscription(() => observers.Remove(observer));
        }

        public void OnNext()
        {
            foreach (IObserver<Unit> observer in observers.ToArray())
            {
                observer.OnNext(Unit.Default);
            }
        }
    }

    internal sealed class Subscription : IDisposable
    {
        private Action dispose;

        public Subscription(Action dispose)
        {
            this.dispose = dispose;
        }

        public void Dispose()
        {
            if (dispose != null)
            {
                dispose();
                dispose = null;
            }
        }
    }

    public static class UnityUIComponentExtensions
    {
        /// <summary>Sends a Unit on every click of the button (a listener on onClick while subscribed).</summary>
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return new ClickObservable(button);
        }

        private sealed class ClickObservable : IObservable<Unit>
        {
            private readonly Button button;

            public ClickObservable(Button button)
            {
                this.button = button;
            }

            public IDisposable Subscribe(IObserver<Unit> observer)
            {
                UnityAction listener = () => observer.OnNext(Unit.Default);
                button.onClick.AddListener(listener);
                return new Subscription(() => button.onClick.RemoveListener(listener));
            }
        }
    }

    /// <summary>
    /// Sends a Unit once the pointer has been held down on the object for IntervalSecond seconds
    /// (once a press).
    /// </summary>
    public class ObservableLongPointerDownTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public float IntervalSecond = 1f;

        private readonly UnitSubject onLongPointerDown = new UnitSubject();
        private float? downTime;

        public void OnPointerDown(PointerEventData eventData)
        {
            downTime = Time.realtimeSinceStartup;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            downTime = null;
        }

        private void Update()
        {
            if (downTime.HasValue && Time.realtimeSinceStartup - downTime.Value >= IntervalSecond)
            {
                downTime = null;
                onLongPointerDown.OnNext();
            }
        }

        public IObservable<Unit> OnLongPointerDownAsObservable()
        {
            return onLongPointerDown;
        }
    }
}
