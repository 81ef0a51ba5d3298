using UnityEngine;

/// <summary>
/// Fires "petstill" when the pick-pet state is left.
/// </summary>
public class pickpet : StateMachineBehaviour {

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetTrigger("petstill");
    }
}
