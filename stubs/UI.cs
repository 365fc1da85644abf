// Stand-in for the Unity engine: the UI components and events that the game's scripts use.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts only name this namespace.
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // A change calls onValueChanged with the new value, kept between 0 and 1.
        public float value
        {
            get => current;
            set
            {
                value = Math.Clamp(value, 0f, 1f);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
