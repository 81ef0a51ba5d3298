/*
 * StartBehavior toggles the TV, stops the looping sound, disables its own collider and the Use
 * button, puts the baby at a fixed local position with its sleeping animation, and advances the
 * objective; it does not complete the task.
 */
using UnityEngine;

public class GetKidToSleepTask : MonoBehaviour
{
    public GameObject baby;
    void Start()
    {
    
    }

    void Update()
    {
        
    }
    public void StartBehavior()
    {
        FindObjectOfType<TvTask>().SwitchOnOrOff();

        SingeltonBase<SoundManager>.Instance.StopSoundLoop();
        GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        baby.transform.localPosition = new Vector3(207.71f, 0.052f, 26.327f);
        baby.GetComponent<Animator>().SetBool("toSleeping", true);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
