// Stand-in for Unity's engine (Animator, AnimatorStateInfo, StateMachineBehaviour,
// RuntimeAnimatorController, AvatarIKGoal, AvatarIKHint): not Unity's code, written from the game's calls.
// The controllers are art and are not here, so the state machine is plain: a trigger that is set makes
// the state of the same name current, Play(state) does the same, and each state's clip lasts 1 second
// unless the host set another length. The host registers StateMachineBehaviours, lengths, layers,
// exit-time transitions and default states through Engine (EngineAnimation.cs).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
    public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }

    /// <summary>An animator controller asset; the art is not here, so it has only its name.</summary>
    public class RuntimeAnimatorController : Object { }

    /// <summary>What GetCurrentAnimatorStateInfo gives: the current state of one layer.</summary>
    public struct AnimatorStateInfo
    {
        internal string stateName, fullPath;
        float time, clipLength;

        internal AnimatorStateInfo(string stateName, string fullPath, float time, float length)
        {
            this.stateName = stateName ?? "";
            this.fullPath = fullPath ?? "";
            this.time = time;
            clipLength = length;
        }

        /// <summary>True for the state's own name or its full path ("Base Layer.Name").</summary>
        public bool IsName(string name) { return name != null && stateName.Length > 0 && (name == stateName || name == fullPath); }
        public int shortNameHash { get { return Animator.Hash(stateName); } }
        public int fullPathHash { get { return stateName.Length == 0 ? 0 : Animator.Hash(fullPath); } }
        /// <summary>Time in the state over the clip's length: 0 on entry, 1 at the end of the first play, and on past it.</summary>
        public float normalizedTime { get { return clipLength > 0 ? time / clipLength : 0f; } }
        public float length { get { return clipLength; } }
    }

    /// <summary>A script on an animator state. In Unity it is an asset of the controller; here the host
    /// registers it for a state with Engine.AddStateBehaviour.</summary>
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        internal StateMachineBehaviour CloneBehaviour()
        {
            var copy = (StateMachineBehaviour)Activator.CreateInstance(GetType(), true);
            copy.name = name;
            for (Type t = GetType(); t != null && t != typeof(StateMachineBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, f.GetValue(this));
            return copy;
        }
    }

    public class Animator : Behaviour, ICloneHook
    {
        // ---- hashes: names are remembered so Play(hash) finds the state again ----
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        /// <summary>A stable hash of a name (FNV-1a); the empty name is 0.</summary>
        internal static int Hash(string name)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) { h ^= c; h *= 16777619; }
                int hash = (int)h;
                lock (names) names[hash] = name;
                return hash;
            }
        }

        internal static string LayerName(int layer) { return layer == 0 ? "Base Layer" : "Layer " + layer; }

        sealed class Layer
        {
            internal string state = "";
            internal float time;
            internal bool ikPass;
            internal bool defaultEntered;
            internal Layer Copy() { return (Layer)MemberwiseClone(); }
        }

        sealed class IKGoalState
        {
            internal Vector3 position; internal float positionWeight;
            internal Quaternion rotation = Quaternion.identity; internal float rotationWeight;
            internal IKGoalState Copy() { return (IKGoalState)MemberwiseClone(); }
        }

        /// <summary>All state of one animator, kept in one object so a clone gets its own copy.</summary>
        sealed class Data
        {
            internal Dictionary<string, object> parameters = new Dictionary<string, object>();
            internal List<string> triggers = new List<string>();            // set and not yet consumed, in order
            internal Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
            internal List<(int layer, string state)> plays = new List<(int, string)>();
            // host configuration
            internal Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
            internal Dictionary<string, float> lengths = new Dictionary<string, float>();
            internal Dictionary<string, int> stateLayers = new Dictionary<string, int>();
            internal Dictionary<string, string> exits = new Dictionary<string, string>();
            internal Dictionary<int, string> defaults = new Dictionary<int, string>();
            // IK
            internal Dictionary<AvatarIKGoal, IKGoalState> goals = new Dictionary<AvatarIKGoal, IKGoalState>();
            internal Dictionary<AvatarIKHint, (Vector3 position, float weight)> hints = new Dictionary<AvatarIKHint, (Vector3, float)>();
            internal Vector3 lookAtPosition; internal float lookAtWeight;

            internal Data Copy()
            {
                var d = new Data();
                d.parameters = new Dictionary<string, object>(parameters);
                d.triggers = new List<string>(triggers);
                foreach (var kv in layers) d.layers[kv.Key] = kv.Value.Copy();
                d.plays = new List<(int, string)>(plays);
                foreach (var kv in behaviours) d.behaviours[kv.Key] = kv.Value.ConvertAll(b => b.CloneBehaviour());
                d.lengths = new Dictionary<string, float>(lengths);
                d.stateLayers = new Dictionary<string, int>(stateLayers);
                d.exits = new Dictionary<string, string>(exits);
                d.defaults = new Dictionary<int, string>(defaults);
                foreach (var kv in goals) d.goals[kv.Key] = kv.Value.Copy();
                d.hints = new Dictionary<AvatarIKHint, (Vector3, float)>(hints);
                d.lookAtPosition = lookAtPosition; d.lookAtWeight = lookAtWeight;
                return d;
            }
        }

        Data data = new Data();
        RuntimeAnimatorController controller;

        public bool applyRootMotion { get; set; }
        /// <summary>Playback speed of every layer's state (1 = normal).</summary>
        public float speed { get; set; } = 1f;

        /// <summary>Swapping the controller starts the animator over, as a new controller does: the
        /// parameters are cleared and every layer goes back to its default state.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                if (ReferenceEquals(controller, value)) return;
                controller = value;
                data.parameters.Clear();
                data.triggers.Clear();
                data.plays.Clear();
                foreach (Layer l in data.layers.Values) { l.state = ""; l.time = 0; l.defaultEntered = false; }
            }
        }

        void ICloneHook.AfterClone(Component source)
        {
            var from = (Animator)source;
            data = from.data.Copy();
        }

        // ---- parameters ----
        public void SetFloat(string name, float value) { data.parameters[name] = value; }
        public float GetFloat(string name) { return data.parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { data.parameters[name] = value; }
        public void SetBool(string name, bool value) { data.parameters[name] = value; }
        /// <summary>A bool parameter; a trigger that is set and not yet consumed also reads true.</summary>
        public bool GetBool(string name)
        {
            if (data.triggers.Contains(name)) return true;
            return data.parameters.TryGetValue(name, out object v) && v is bool b && b;
        }
        /// <summary>Sets a trigger: at the animator's next update the state of the same name becomes current
        /// and the trigger is consumed (one trigger per update, in the order they were set).</summary>
        public void SetTrigger(string name)
        {
            if (name == null) return;
            if (!data.triggers.Contains(name)) data.triggers.Add(name);
        }
        public void ResetTrigger(string name) { data.triggers.Remove(name); }

        // ---- states ----
        /// <summary>Makes the state current at the animator's next update. A layer of -1 is the state's own
        /// layer (0 unless the host placed it elsewhere).</summary>
        public void Play(string stateName, int layer = -1) { data.plays.Add((LayerOf(stateName, layer), stateName ?? "")); }
        public void Play(int stateNameHash, int layer = -1)
        {
            string found;
            if (stateNameHash == 0) found = "";
            else
            {
                lock (names) names.TryGetValue(stateNameHash, out found);
                if (found == null) { Debug.LogWarning("Animator.Play: state with hash " + stateNameHash + " could not be found."); return; }
                int dot = found.IndexOf('.');
                if (dot >= 0 && (found.StartsWith("Base Layer.") || found.StartsWith("Layer "))) found = found.Substring(dot + 1);
            }
            data.plays.Add((LayerOf(found, layer), found));
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(layerIndex, L(layerIndex)); }

        int LayerOf(string state, int layer)
        {
            if (layer >= 0) return layer;
            return state != null && data.stateLayers.TryGetValue(state, out int l) ? l : 0;
        }

        Layer L(int index)
        {
            if (!data.layers.TryGetValue(index, out Layer l)) data.layers[index] = l = new Layer { ikPass = index == 0 };
            return l;
        }

        float LengthOf(string state) { return data.lengths.TryGetValue(state, out float s) ? s : 1f; }

        AnimatorStateInfo Info(int index, Layer l)
        {
            return new AnimatorStateInfo(l.state, LayerName(index) + "." + l.state, l.time, LengthOf(l.state));
        }

        // ---- IK: kept as state ----
        IKGoalState Goal(AvatarIKGoal goal)
        {
            if (!data.goals.TryGetValue(goal, out IKGoalState g)) data.goals[goal] = g = new IKGoalState();
            return g;
        }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { Goal(goal).position = goalPosition; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { Goal(goal).positionWeight = Mathf.Clamp01(value); }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { Goal(goal).rotation = goalRotation; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { Goal(goal).rotationWeight = Mathf.Clamp01(value); }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition)
        {
            data.hints.TryGetValue(hint, out var h);
            data.hints[hint] = (hintPosition, h.weight);
        }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value)
        {
            data.hints.TryGetValue(hint, out var h);
            data.hints[hint] = (h.position, Mathf.Clamp01(value));
        }
        public void SetLookAtPosition(Vector3 lookAtPosition) { data.lookAtPosition = lookAtPosition; }
        public void SetLookAtWeight(float weight) { data.lookAtWeight = Mathf.Clamp01(weight); }

        // ---- the frame ----
        internal override void EngineUpdate(float dt)
        {
            // default states are entered on the first update (and again after a controller swap)
            foreach (var kv in new List<KeyValuePair<int, string>>(data.defaults))
            {
                Layer l = L(kv.Key);
                if (l.defaultEntered) continue;
                l.defaultEntered = true;
                if (l.state.Length == 0) Switch(kv.Key, kv.Value);
            }

            // Play requests, then one trigger
            var plays = data.plays.ToArray();
            data.plays.Clear();
            foreach (var (layer, state) in plays) Switch(layer, state);
            if (data.triggers.Count > 0)
            {
                string trigger = data.triggers[0];
                data.triggers.RemoveAt(0);
                Switch(LayerOf(trigger, -1), trigger);
            }

            // time, exit-time transitions, then OnStateUpdate
            foreach (int index in SortedLayers())
            {
                Layer l = L(index);
                if (l.state.Length == 0) continue;
                l.time += dt * speed;
                if (data.exits.TryGetValue(l.state, out string next) && l.time >= LengthOf(l.state)) Switch(index, next);
            }
            foreach (int index in SortedLayers())
            {
                Layer l = L(index);
                if (l.state.Length == 0) continue;
                Notify(l.state, index, (b, info) => b.OnStateUpdate(this, info, index), "OnStateUpdate");
            }

            // IK pass: OnAnimatorIK to the scripts on this object, then OnStateIK
            foreach (int index in SortedLayers())
            {
                Layer l = L(index);
                if (!l.ikPass || !Running) continue;
                foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
                    if (mb.Running) Messages.Call(mb, "OnAnimatorIK", index, true);
                if (l.state.Length > 0) Notify(l.state, index, (b, info) => b.OnStateIK(this, info, index), "OnStateIK");
            }
        }

        List<int> SortedLayers()
        {
            var keys = new List<int>(data.layers.Keys);
            keys.Sort();
            return keys;
        }

        /// <summary>Makes the state current on the layer: OnStateExit for the old state's behaviours, then
        /// OnStateEnter for the new one's. The same state again is entered afresh.</summary>
        void Switch(int index, string state)
        {
            Layer l = L(index);
            string old = l.state;
            if (old.Length > 0) Notify(old, index, (b, info) => b.OnStateExit(this, info, index), "OnStateExit");
            l.state = state ?? "";
            l.time = 0;
            if (l.state.Length > 0) Notify(l.state, index, (b, info) => b.OnStateEnter(this, info, index), "OnStateEnter");
        }

        void Notify(string state, int index, Action<StateMachineBehaviour, AnimatorStateInfo> call, string what)
        {
            if (!data.behaviours.TryGetValue(state, out List<StateMachineBehaviour> list)) return;
            Layer l = L(index);
            var info = new AnimatorStateInfo(state, LayerName(index) + "." + state, state == l.state ? l.time : LengthOf(state), LengthOf(state));
            foreach (StateMachineBehaviour b in list.ToArray())
            {
                try { call(b, info); }
                catch (Exception e) { Engine.ReportException(e, b, what); }
            }
        }

        // ---- host side (used by Engine) ----
        internal void AddBehaviour(string state, StateMachineBehaviour behaviour)
        {
            if (!data.behaviours.TryGetValue(state, out List<StateMachineBehaviour> list)) data.behaviours[state] = list = new List<StateMachineBehaviour>();
            list.Add(behaviour);
        }
        internal T FindBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (List<StateMachineBehaviour> list in data.behaviours.Values)
                foreach (StateMachineBehaviour b in list) if (b is T t) return t;
            return null;
        }
        internal void SetLength(string state, float seconds) { data.lengths[state] = seconds; }
        internal void SetLayer(string state, int layer) { data.stateLayers[state] = layer; }
        internal void SetExit(string state, string next) { if (next == null) data.exits.Remove(state); else data.exits[state] = next; }
        internal void SetDefault(string state, int layer) { data.defaults[layer] = state; L(layer).defaultEntered = false; }
        internal void SetIKPass(int layer, bool on) { L(layer).ikPass = on; }
        internal string StateName(int layer) { return L(layer).state; }
        internal bool TriggerPending(string name) { return data.triggers.Contains(name); }
        internal object Parameter(string name) { return data.parameters.TryGetValue(name, out object v) ? v : null; }
        internal (Vector3 position, float positionWeight, Quaternion rotation, float rotationWeight) IKGoal(AvatarIKGoal goal)
        {
            IKGoalState g = Goal(goal);
            return (g.position, g.positionWeight, g.rotation, g.rotationWeight);
        }
        internal (Vector3 position, float weight) IKHint(AvatarIKHint hint) { data.hints.TryGetValue(hint, out var h); return h; }
        internal (Vector3 position, float weight) LookAt() { return (data.lookAtPosition, data.lookAtWeight); }
    }
}
