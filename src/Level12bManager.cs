/*
 * Runs a level in which the antenna must be knocked down to cut the TV before Dad will go out.
 * OnAntennaHit handles both a use on Dad, found by a name containing "DAD", and a use on the
 * antenna. Dropping the antenna happens once: it hides the TV, disables every BoxCollider on the
 * antenna, enables its Animator and advances the objective. Talking to Dad before that gets a
 * refusal and re-tags him so he can be used again; after it he agrees and the task is won four
 * seconds later.
 */
using UnityEngine;

public class Level12bManager : MonoBehaviour
{
    public Animator Antenna;
    public GameObject TV;
    bool antennaDropped;
    public Animator Dad;
    // Start is called before the first frame update
    void Start()
    {
        Dad.SetTrigger("Clap");
    }

    public void OnAntennaHit(string name)
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        if (name.Contains("DAD"))
        {
            FindObjectOfType<PlayerController>().isBusy = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey Dad, let's go out and play...");
            // Untagged during the exchange so he cannot be used again until ChangeDialog restores
            // the tag or ends the task.
            Dad.tag = "Untagged";
            Invoke("ChangeDialog", 2f);
        }
        else if (!antennaDropped)
        {
            FindObjectOfType<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            Invoke("ResetPlayer", 2f);
            TV.SetActive(false);
            antennaDropped = true;
            BoxCollider[] bcs = Antenna.gameObject.GetComponents<BoxCollider>();
            for (int i = 0; i < bcs.Length; i++)
            {
                bcs[i].enabled = false;
            }
            // Enabling the antenna's Animator here starts its animation when it is dropped.
            Antenna.enabled = true;
            Antenna.gameObject.tag = "Untagged";
            Dad.SetTrigger("Clap");
            Dad.SetTrigger("Freakout");
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }
    void ResetPlayer()
    {
        FindObjectOfType<PlayerController>().isBusy = false;
    }

    void ChangeDialog()
    {
        if (!antennaDropped)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not now! Can't you see I'm watching TV. ");
            Invoke("deleteDialog", 2f);
            FindObjectOfType<PlayerController>().isBusy = false;
            // The UseItem tag makes Dad usable again for another try.
            Dad.tag = "UseItem";
        }
        else
        {
            Dad.SetTrigger("Freakout");
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Alright, let's go...");
            Invoke("deleteDialog", 2f);
            Invoke("OnEnd", 4f);
            Dad.SetTrigger("Stand");
        }
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Not now! Can't you see I'm watching TV. ");
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
