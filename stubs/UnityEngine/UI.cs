// Stand-in for the Unity engine's UI, events and event system: plain components holding their state.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1;
        public void SetAlpha(float value) => alpha = value;
        public float GetAlpha() => alpha;
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        /// <summary>The fade finishes at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        float v;
        public float minValue = 0, maxValue = 1;
        /// <summary>
        /// Unlike Unity's Slider, setting value here raises no change event, and changing minValue
        /// or maxValue later does not re-clamp the stored value.
        /// </summary>
        public float value { get => v; set => v = System.Math.Clamp(value, minValue, maxValue); }
    }

    public class Toggle : Behaviour { public bool isOn; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}
