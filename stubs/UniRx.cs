// Stand-in for UniRx, a Unity-only library that is not served, on System.Reactive: a reactive
// property, subscriptions that end with a game object and an object pool of components.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    public class ReactiveProperty<T> : IObservable<T>
    {
        readonly Subject<T> changed = new Subject<T>();
        T value;

        public ReactiveProperty(T initialValue) { value = initialValue; }

        /// <summary>Setting a new value tells the subscribers.</summary>
        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                changed.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observer.OnNext(value);
            return changed.Subscribe(observer);
        }
    }

    public static class DisposableExtensions
    {
        /// <summary>Disposes the subscription when the component's game object is destroyed.</summary>
        public static T AddTo<T>(this T disposable, UnityEngine.Component component) where T : IDisposable
        {
            component.gameObject.disposables.Add(disposable);
            return disposable;
        }
    }
}

namespace UniRx.Toolkit
{
    public abstract class ObjectPool<T> where T : UnityEngine.Component
    {
        readonly Queue<T> pooled = new Queue<T>();

        protected abstract T CreateInstance();

        public T Rent()
        {
            var instance = pooled.Count > 0 ? pooled.Dequeue() : CreateInstance();
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Return(T instance)
        {
            instance.gameObject.SetActive(false);
            pooled.Enqueue(instance);
        }
    }
}
