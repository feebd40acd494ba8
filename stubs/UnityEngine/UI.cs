// Stand-in for the Unity UI and event types (UnityEngine.UI, UnityEngine.Events) without rendering:
// button clicks, toggles, sliders, texts and images keep the engine's state rules.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> m_ltCalls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_ltCalls.Add(call); }
        public void RemoveListener(UnityAction call) { m_ltCalls.Remove(call); }
        public void RemoveAllListeners() { m_ltCalls.Clear(); }
        public void Invoke() { foreach (UnityAction call in m_ltCalls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_ltCalls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_ltCalls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_ltCalls.Remove(call); }
        public void RemoveAllListeners() { m_ltCalls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in m_ltCalls.ToArray()) call(arg0); }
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
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        private bool m_bIsOn;
        private ToggleGroup m_aGroup;

        public ToggleGroup group
        {
            get { return m_aGroup; }
            set
            {
                m_aGroup?.m_ltToggles.Remove(this);
                m_aGroup = value;
                m_aGroup?.m_ltToggles.Add(this);
                if (m_bIsOn)
                    m_aGroup?.NotifyToggleOn(this);
            }
        }

        /// <summary>onValueChanged fires only when the value changes; turning one on turns the others of its group off.</summary>
        public bool isOn
        {
            get { return m_bIsOn; }
            // Turning a grouped toggle off always succeeds here; Unity keeps the last toggle of a
            // group on unless the group allows switching off.
            set
            {
                if (m_bIsOn == value)
                    return;
                m_bIsOn = value;
                if (value)
                    m_aGroup?.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> m_ltToggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (Toggle t in m_ltToggles.ToArray())
                if (t != on)
                    t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        private float m_fValue;
        /// <summary>
        /// Clamps to a fixed 0 to 1, where Unity clamps to the slider's minValue and maxValue,
        /// which are 0 and 1 by default.
        /// </summary>
        public float value { get { return m_fValue; } set { m_fValue = Mathf.Clamp(value, 0, 1); } }
    }

    public class LayoutGroup : Behaviour { }
    public class VerticalLayoutGroup : LayoutGroup { }
    public class GridLayoutGroup : LayoutGroup { }
}
