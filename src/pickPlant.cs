using UnityEngine;

/// <summary>
/// Fires "pickplantstill" when the pick-plant state is left.
/// </summary>
public class pickPlant : StateMachineBehaviour {

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetTrigger("pickplantstill");
    }
}
