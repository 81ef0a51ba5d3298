/*
 * When the animator leaves the state carrying this behaviour, completion is reported to the first
 * of Level4_Seeds, Level4_Watering or Env_WateringCan found in the scene; only that one is
 * notified.
 */
using UnityEngine;

public class PlantingWateringEnding_Level4 : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (FindObjectOfType<Level4_Seeds>())
        {
            FindObjectOfType<Level4_Seeds>().Seedingdone();
        }
        else if (FindObjectOfType<Level4_Watering>())
        {
            FindObjectOfType<Level4_Watering>().WateringDone();
        }
        else if (FindObjectOfType<Env_WateringCan>())
        {
            FindObjectOfType<Env_WateringCan>().WateringDone();
        }
    }
}
