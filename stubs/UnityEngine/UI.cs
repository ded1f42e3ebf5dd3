// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and pointer handlers (UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Persistent calls are what a scene wires: a message sent to an object, with an argument.</summary>
    public abstract class UnityEventBase
    {
        readonly List<(GameObject target, string method, object argument)> calls = new List<(GameObject, string, object)>();
        public void AddPersistentCall(GameObject target, string method, object argument = null) => calls.Add((target, method, argument));
        protected void InvokePersistent()
        {
            // Calls go out through SendMessage by method name, unlike Unity, whose persistent
            // calls invoke a chosen method on a chosen component.
            foreach (var c in calls.ToList())
                if (c.target != null) c.target.SendMessage(c.method, c.argument);
        }
        /// <summary>A copy for Instantiate: the persistent calls, pointed into the copy; no runtime listeners.</summary>
        internal UnityEventBase CopyFor(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var c in calls) copy.calls.Add(((GameObject)remap(c.target), c.method, remap(c.argument)));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            InvokePersistent();
            foreach (var l in listeners.ToList()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (var l in listeners.ToList()) l(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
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
    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>A click does nothing while the Button is disabled or inactive.</summary>
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal void Press()
        {
            if (isActiveAndEnabled) onClick.Invoke();
        }
    }

    /// <summary>Setting value to a new one fires onValueChanged.</summary>
    public class Scrollbar : MonoBehaviour
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        [SerializeField] float _value;
        public float value
        {
            get { return _value; }
            set
            {
                // The value is not clamped to 0..1 here, unlike Unity's Scrollbar, which clamps
                // it.
                if (_value == value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
    }
}
