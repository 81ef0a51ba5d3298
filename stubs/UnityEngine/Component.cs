// Stand-in for Unity's engine (Component, Behaviour, MonoBehaviour): not Unity's code, written from the
// game's calls. Unity messages and Invoke names are found by reflection, private methods included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        internal bool awoken, enabledCalled, started;

        internal void Attach(GameObject go) { owner = go; go.Add(this); }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner?.transform; } }
        public override string name { get { return owner?.name; } set { if (owner != null) owner.name = value; } }
        /// <summary>
        /// Any string is taken as a tag in this stub; Unity throws when a tag that isn't defined in
        /// the project is set.
        /// </summary>
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return owner.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return owner.GetComponentsInParent<T>(); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.BroadcastMessage(methodName, value, options); }

        internal bool Live { get { return !destroyed && owner != null && owner.activeInHierarchy; } }
        internal virtual bool Running { get { return Live; } }

        internal virtual void DoAwake() { awoken = true; }
        internal virtual void DoEnable() { }
        internal virtual void DoDisable() { }
        internal virtual void DoDestroy() { }
        /// <summary>Per-frame work of engine components (animation, agents); called after Update.</summary>
        internal virtual void EngineUpdate(float dt) { }
        /// <summary>Per-fixed-step work of engine components (rigidbodies).</summary>
        internal virtual void EngineFixedUpdate(float dt) { }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (!awoken || !Live) return;
                if (value) DoEnable(); else DoDisable();
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && Live; } }
        internal override bool Running { get { return enabledValue && Live; } }

        internal override void DoEnable()
        {
            if (enabledCalled || !enabledValue) return;
            enabledCalled = true;
            OnEnableInternal();
        }
        internal override void DoDisable()
        {
            if (!enabledCalled) return;
            enabledCalled = false;
            OnDisableInternal();
        }
        internal virtual void OnEnableInternal() { }
        internal virtual void OnDisableInternal() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

        public static void print(object message) { Debug.Log(message); }

        internal override void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Messages.Call(this, "Awake");
        }
        internal override void OnEnableInternal() { Messages.Call(this, "OnEnable"); }
        internal override void OnDisableInternal()
        {
            Messages.Call(this, "OnDisable");
            if (!Live) StopAllCoroutines();
        }
        internal override void DoDestroy()
        {
            StopAllCoroutines();
            CancelInvoke();
            if (awoken) Messages.Call(this, "OnDestroy");
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Advance(Engine.Phase.Immediate);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            Coroutine co = StartCoroutine(routine);
            co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.Root == routine) co.Stop();
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.methodName == methodName) co.Stop();
        }
        public void StopAllCoroutines() { foreach (Coroutine co in coroutines.ToArray()) co.Stop(); }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation(methodName, Time.time + time, -1)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Invocation(methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }
    }

    /// <summary>Finds and calls Unity messages by name on a behaviour's class, private methods included.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool withArgument)
        {
            var key = (type, name, withArgument);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToList();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            cache[key] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour target, string name, bool withArgument = false) { return Find(target.GetType(), name, withArgument) != null; }

        /// <summary>Calls the method; one that returns IEnumerator is started as a coroutine, as Unity does.</summary>
        internal static bool Call(MonoBehaviour target, string name, object argument = null, bool withArgument = false)
        {
            MethodInfo m = Find(target.GetType(), name, withArgument);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { argument } : null;
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Engine.ReportException(e.InnerException, target, name);
                return true;
            }
            if (result is IEnumerator routine) target.StartCoroutine(routine);
            return true;
        }
    }
}
