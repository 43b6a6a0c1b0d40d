// Stand-in for Unity's UI and event types: plain data (Text, Image, Canvas, AudioSource) and a
// Button whose onClick listeners the host part invokes as a touch would.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string textR = "";

        // Counts every write, so the host part can tell a message sent again with the same text.
        public int writes { get; private set; }

        public string text
        {
            get { return textR; }
            set
            {
                textR = value;
                writes++;
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                Engine.Guard(() => call(), call.Target, call.Method.Name);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    // Only imported by the scripts.
    public class EventSystem
    {
    }
}

namespace UnityEngine
{
    public class Canvas : Component
    {
        public int sortingOrder;
    }

    public class AudioSource : Component
    {
        public bool loop;
    }
}
