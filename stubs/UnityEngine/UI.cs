// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): images, texts and
// buttons whose onClick runs its listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount { get; set; }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Button : MonoBehaviour
    {
        /// <summary>A click is onClick.Invoke().</summary>
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}
