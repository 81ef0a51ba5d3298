using UnityEngine;

/// <summary>
/// This script defines logic for BBQ Grill.
/// </summary>
public class BBQTask : MonoBehaviour
{
    public bool HaveMeat;
    public bool dobbq;
    bool show;
    public Transform finalposition;
    public GameObject smoke;
    public Collider tc;

    /// <summary>
    /// On successfully placement of meat on BBQ grill, it will enable smoke and sound and end the task.
    /// </summary>
    public void BBQ()
    {
        // Grilling needs meat and happens once; dobbq stays true afterwards.
        if (!dobbq && HaveMeat)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            // Enable Smoke.
            smoke.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            // The player is snapped to the grill pose before the cooking animation is triggered.
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            dobbq = true;
            Invoke("EndTask", 3f);
        }
        else
        {
            // show throttles the hint so repeated taps within three seconds do not restart it.
            if (!show)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place meat on bbq grill");
                show = true;
                Invoke("HideShow", 3f);
            }
        }
    }

    // Show Use Button.
    public void ShowUseButton()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
    }

    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "place meat on bbq grill");
    }

    /// <summary>
    /// End the current task.
    /// </summary>
    void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
