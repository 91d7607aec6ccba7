// Stand-in for the Unity engine's UI: UnityEvent with persistent (scene-wired) and runtime
// listeners, EventTrigger, and the UI components Image, Text, Button, Toggle, Slider, ScrollRect.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    public abstract class UnityEventBase
    {
        internal readonly List<(Delegate call, UnityEventCallState state)> persistent = new List<(Delegate, UnityEventCallState)>();
        internal readonly List<Delegate> runtime = new List<Delegate>();

        public int GetPersistentEventCount() => persistent.Count;
        public void SetPersistentListenerState(int index, UnityEventCallState state) => persistent[index] = (persistent[index].call, state);
        internal void CopyPersistent(UnityEventBase from, Func<object, object> remap)
        {
            foreach (var (call, state) in from.persistent)
                persistent.Add((call.Target == null ? call : Delegate.CreateDelegate(call.GetType(), remap(call.Target), call.Method), state));
        }

        protected void InvokeAll(Action<Delegate> call)
        {
            foreach (var p in persistent.ToList()) if (p.state != UnityEventCallState.Off) call(p.call);
            foreach (Delegate d in runtime.ToList()) call(d);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>A listener wired in the scene, as the editor saves it.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add((call, UnityEventCallState.RuntimeOnly));
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveListener(UnityAction call)
        {
            int i = runtime.FindIndex(d => d.Equals(call));
            if (i >= 0) runtime.RemoveAt(i);
        }
        public void Invoke() => InvokeAll(d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddPersistentListener(UnityAction<T0> call) => persistent.Add((call, UnityEventCallState.RuntimeOnly));
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void Invoke(T0 arg0) => InvokeAll(d => ((UnityAction<T0>)d)(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4 }

    public class BaseEventData { }

    public class UIBehaviour : MonoBehaviour { }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> delegates;

        /// <summary>The event system's part: a pointer event reaches every entry of its kind.</summary>
        public void Raise(EventTriggerType type)
        {
            if (!isActiveAndEnabled || delegates == null) return;
            foreach (Entry e in delegates.ToList()) if (e.eventID == type) e.callback.Invoke(new BaseEventData());
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public float lineSpacing = 1;
        public bool supportRichText = true, resizeTextForBestFit;
        public int resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Unlike Unity, where only a CanvasGroup's interactable flag counts and a group with
        /// ignoreParentGroups stops the walk up the parents, this stub also treats blocksRaycasts
        /// off as not interactable and walks every ancestor.
        /// </summary>
        public bool IsInteractable() => interactable && isActiveAndEnabled && CanvasGroupsAllow();

        bool CanvasGroupsAllow()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g && (!g.interactable || !g.blocksRaycasts)) return false;
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A click as the event system delivers it: only to an interactable button.</summary>
        public void Click() { if (IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>A click: flips an interactable toggle.</summary>
        public void Click() { if (IsInteractable()) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        /// <summary>
        /// This stub gives normalizedValue no getter, and changing minValue or maxValue does not
        /// re-clamp value, unlike Unity's Slider.
        /// </summary>
        public float normalizedValue { set => this.value = minValue + Mathf.Clamp01(value) * (maxValue - minValue); }
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
        public bool horizontal = true, vertical = true;
    }
}
