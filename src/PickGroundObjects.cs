using UnityEngine;

public class PickGroundObjects : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Entering the reverse state clears HoldItem at once.
        if (stateInfo.IsName("PickAndHoldIteRev"))
        {
            animator.SetBool("HoldItem", false);
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // HoldItem becomes true once the pick clip passes 70% of its length. It is set again on
        // every later frame of the state.
        if (stateInfo.IsName("PickAndHoldItem") && stateInfo.normalizedTime > 0.7f)
        {
            animator.SetBool("HoldItem", true);
            
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
