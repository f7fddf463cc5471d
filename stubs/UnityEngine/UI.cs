// A plain stand-in for the Unity engine: the UI components that src/ uses, with the clicks and
// typing that the console host and the tests send.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> calls = new List<Action>();

        public void AddListener(Action call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T>
    {
        private readonly List<Action<T>> calls = new List<Action<T>>();

        public void AddListener(Action<T> call)
        {
            calls.Add(call);
        }

        public void Invoke(T value)
        {
            foreach (var call in calls.ToArray()) call(value);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        /// <summary>
        /// Whether a click or typing reaches it: active in hierarchy and interactable.
        /// </summary>
        protected bool Reachable => gameObject.activeInHierarchy && interactable;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        public bool Click()
        {
            if (!Reachable) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool on;

        /// <summary>
        /// A new value invokes onValueChanged with it.
        /// </summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        public bool Click()
        {
            if (!Reachable) return false;
            isOn = !isOn;
            return true;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";

        public bool Type(string text)
        {
            if (!Reachable) return false;
            this.text = text;
            return true;
        }
    }
}
