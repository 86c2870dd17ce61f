// Stand-in for Unity UI's controls: Selectable, Button, Slider, InputField and ScrollRect (no input runs here; a
// test clicks a Button through OnPointerClick).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint
        }

        public Transition transition { get; set; } = Transition.ColorTint;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        // A click calls the listeners while the button is active and enabled.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (enabled && gameObject.m_activeH)
            {
                onClick.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        private float m_value;

        public float value
        {
            get { return m_value; }
            set { m_value = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class InputField : Selectable
    {
        private string m_text = "";

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
    }
}
