// Plain stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): the components keep their values and raise
// their events as Unity's do; nothing is drawn. Only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Holds only UpperRight, numbered 0 here, while Unity's TextAnchor has nine anchors starting
    /// at UpperLeft, so UpperRight is 2 there.
    /// </summary>
    public enum TextAnchor { UpperRight }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public TextAnchor alignment;
        public int fontSize = 14;
        /// <summary>Width the text needs: a character width per character (nothing is rendered).</summary>
        public float preferredWidth { get { return System.Text.RegularExpressions.Regex.Replace(m_Text, "<[^>]*>", "").Length * fontSize; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void OnCloned() { onClick = new ButtonClickedEvent(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
        internal override void OnCloned() { onValueChanged = new ToggleEvent(); }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value, m_Max = 1;
        public float maxValue { get { return m_Max; } set { m_Max = value; this.value = m_Value; } }
        public float value
        {
            get { return m_Value; }
            set
            {
                // The lower bound is fixed at 0 here, with no minValue or wholeNumbers as Unity
                // has; with maxValue 10, setting 15 stores 10 and raises the event with 10.
                float v = Math.Max(0f, Math.Min(m_Max, value));
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
        internal override void OnCloned() { onValueChanged = new SliderEvent(); }
    }

    public class InputField : Selectable
    {
        public enum CharacterValidation { Integer }
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public CharacterValidation characterValidation;
        public bool isFocused;
        string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set
            {
                // characterValidation is not applied here, so text set to "12a" with Integer stays
                // "12a", while Unity's setter drops the characters the validation rejects.
                string v = value ?? "";
                if (v == m_Text) return;
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
        internal override void OnCloned() { onValueChanged = new OnChangeEvent(); }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_Value;
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = options.Count == 0 ? 0 : Math.Max(0, Math.Min(options.Count - 1, value));
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
        internal override void OnCloned() { onValueChanged = new DropdownEvent(); options = new List<OptionData>(options); }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
