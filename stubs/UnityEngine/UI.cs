/*
 * Stand-in for Unity's UI and events: Text, Image, Button, Scrollbar keep their state; Button's
 * onClick and Scrollbar's onValueChanged call their listeners. Nothing is drawn.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14, resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public float lineSpacing = 1f;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }

        [NonSerialized] public ScrollEvent onValueChanged = new ScrollEvent();
        private float _value;

        public float value
        {
            get { return _value; }
            set
            {
                // The listeners are called on every set, even with an unchanged value, while
                // Unity's Scrollbar calls them only when the value changes.
                _value = Mathf.Clamp01(value);
                onValueChanged.Invoke(_value);
            }
        }
    }
}
