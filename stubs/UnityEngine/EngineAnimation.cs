// Stand-in for the Unity host, animation part: not part of Unity's API. The animator controllers are
// art and are not here, so the start program and the tests tell an Animator what its controller would:
// which StateMachineBehaviours sit on a state, how long a state's clip lasts, which layer a state is on,
// which state follows when a clip ends, and the default state. They can also read what the animator holds.
namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Puts a StateMachineBehaviour on the state: it gets OnStateEnter when the state becomes
        /// current, OnStateUpdate each frame, OnStateExit when it stops being current.</summary>
        public static void AddStateBehaviour(Animator animator, string state, StateMachineBehaviour behaviour) { animator.AddBehaviour(state, behaviour); }
        /// <summary>The first behaviour of type T put on any state of the animator, or null.</summary>
        public static T GetStateBehaviour<T>(Animator animator) where T : StateMachineBehaviour { return animator.FindBehaviour<T>(); }
        /// <summary>The length in seconds of the state's clip (1 second if not set).</summary>
        public static void SetStateLength(Animator animator, string state, float seconds) { animator.SetLength(state, seconds); }
        /// <summary>The layer a state is on when a trigger or Play without a layer makes it current (0 if not set).</summary>
        public static void SetStateLayer(Animator animator, string state, int layer) { animator.SetLayer(state, layer); }
        /// <summary>A transition on exit time: when the state's clip has played once, the next state becomes
        /// current. Null removes it.</summary>
        public static void SetStateExit(Animator animator, string state, string next) { animator.SetExit(state, next); }
        /// <summary>The state a layer enters at the animator's first update (and after a controller swap).</summary>
        public static void SetDefaultState(Animator animator, string state, int layer = 0) { animator.SetDefault(state, layer); }
        /// <summary>Whether the layer sends OnAnimatorIK (on for layer 0, off for the others, by default).</summary>
        public static void SetIKPass(Animator animator, int layer, bool on) { animator.SetIKPass(layer, on); }

        /// <summary>The name of the layer's current state ("" before any).</summary>
        public static string AnimatorState(Animator animator, int layer = 0) { return animator.StateName(layer); }
        /// <summary>Whether the trigger is set and not yet consumed.</summary>
        public static bool AnimatorTriggerSet(Animator animator, string name) { return animator.TriggerPending(name); }
        /// <summary>A parameter's value (float, int or bool), or null if never set.</summary>
        public static object AnimatorParameter(Animator animator, string name) { return animator.Parameter(name); }
        /// <summary>The IK goal as last set: position and its weight, rotation and its weight.</summary>
        public static (Vector3 position, float positionWeight, Quaternion rotation, float rotationWeight) AnimatorIKGoal(Animator animator, AvatarIKGoal goal) { return animator.IKGoal(goal); }
        /// <summary>The IK hint as last set.</summary>
        public static (Vector3 position, float weight) AnimatorIKHint(Animator animator, AvatarIKHint hint) { return animator.IKHint(hint); }
        /// <summary>The look-at target as last set.</summary>
        public static (Vector3 position, float weight) AnimatorLookAt(Animator animator) { return animator.LookAt(); }
    }
}
