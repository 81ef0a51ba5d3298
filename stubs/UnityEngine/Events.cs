// Stand-in for Unity's engine (UnityEngine.Events: UnityEvent, UnityAction; UnityEngine.EventSystems:
// EventSystem, UIBehaviour): not Unity's code, written from the game's calls.
// A UnityEvent keeps its listeners and calls them in order on Invoke. The host taps an on-screen button
// with button.onClick.Invoke(), which also makes the button the event system's selected object.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { if (call != null) listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        /// <summary>Calls every listener, in the order they were added.</summary>
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { if (call != null) listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1>
    {
        List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();

        public void AddListener(UnityAction<T0, T1> call) { if (call != null) listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in listeners.ToArray()) call(arg0, arg1); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The base of the UI behaviours.</summary>
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>Keeps which UI object is selected; a button becomes selected when it is tapped.</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem currentValue;
        GameObject selected;

        /// <summary>The enabled event system. As the editor adds one with the first canvas, a scene that
        /// has none gets one here the first time it is asked for.</summary>
        public static EventSystem current
        {
            get
            {
                if (currentValue == null || !currentValue.isActiveAndEnabled)
                {
                    currentValue = Object.FindObjectOfType<EventSystem>();
                    if (currentValue == null) currentValue = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return currentValue;
            }
            set { currentValue = value; }
        }

        public GameObject currentSelectedGameObject { get { return selected != null ? selected : null; } }
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

        internal override void OnEnableInternal()
        {
            currentValue = this;
            base.OnEnableInternal();
        }
    }
}
