/*
 * Animator state behaviour that sets Constants.isPlayingDressAnimation while the clothes-change
 * state runs and plays the dress-change sound on entry. ClothSelectedButton reads the flag so it
 * does not trigger the animation again.
 */
using UnityEngine;

public class ChangingClothesBehavior : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Constants.isPlayingDressAnimation = true;
        SingeltonBase<SoundManager>.Instance.PlaySound (GameManager.SoundState.DRESSCHANGE);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       Constants.isPlayingDressAnimation = false;
    }
}
