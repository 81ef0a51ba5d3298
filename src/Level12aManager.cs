/*
 * Runs a level in which the player must take Mom's book while she sleeps, hide it, and then ask
 * her to play. Starting from Start, AwakeMom and SleepMom schedule each other, flipping isSleeping
 * until the book is picked. Taking the book while she is awake, or talking to her before it is
 * hidden, ends in failure four seconds after her line. Talking to her after bookHidden is set from
 * elsewhere ends in a win.
 */
using UnityEngine;

public class Level12aManager : MonoBehaviour
{
    public GameObject bookInHand;
    public GameObject book;
    public Animator Mom;
    bool bookPicked;
    public bool bookHidden;
    bool isSleeping;
    // Start is called before the first frame update
    void Start()
    {
        Mom.SetTrigger("Sleep");
        isSleeping = true;
        bookPicked = false;
        // Integer Random.Range excludes its upper bound, so each wait is 8 to 11 whole seconds.
        Invoke("AwakeMom", Random.Range(8, 12));
        Invoke("TargetAssign", 9f);
    }

    void TargetAssign()
    {
    }

    void AwakeMom()
    {
        if (!bookPicked)
        {
            Mom.SetTrigger("Sleep");
            isSleeping = false;
            Invoke("SleepMom", Random.Range(8, 12));
        }
    }

    void SleepMom()
    {
        if (!bookPicked)
        {
            // While the book is still unpicked, each time she falls asleep it goes from her hand
            // back to its place.
            bookInHand.SetActive(false);
            book.SetActive(true);
            Mom.SetTrigger("Sleep");
            isSleeping = true;
            Invoke("AwakeMom", Random.Range(8, 12));
        }
    }

    public void OnBookPicked()
    {
        bookPicked = true;
        // Picking the book while she sleeps only sets bookPicked, which also ends the sleep and
        // wake cycle at its next call.
        if (!isSleeping)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey, where are you taking my book? ");
            Mom.tag = "Untagged";
            Invoke("deleteDialog", 2f);
            Invoke("OnEndFail", 4f);
        }
        
    }

    public void OnMomInteraction()
    {
        // If the book is picked but not hidden she answers at once; in any other case the player
        // greets her, is blocked, and she answers two seconds later.
        if (bookPicked && !bookHidden)
        {
            ChangeDialog();
        }
        else
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey Mom, let's go out and play...");
            Mom.tag = "Untagged";
            FindObjectOfType<PlayerController>().isBusy = true;
            Invoke("ChangeDialog", 2f);
        }
    }
    void ChangeDialog()
    {
        if (!bookPicked)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Oh no, I have to finish reading this book. ");
            Invoke("deleteDialog", 2f);
            Invoke("OnEndFail", 4f);
        }
        else if (bookPicked && !bookHidden)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey, where are you taking my book? ");
            Invoke("deleteDialog", 2f);
            Invoke("OnEndFail", 4f);
        }
        else if (bookHidden)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Oh alright, Let's go... ");
            Invoke("deleteDialog", 2f);
            Invoke("OnEndWin", 4f);
        }
    }

    void deleteDialog()
    {
        // Frees the player as the dialog closes, two seconds before the end handlers run.
        FindObjectOfType<PlayerController>().isBusy = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ");
    }

    void OnEndWin()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

    void OnEndFail()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<QuestSystem>().TaskComplete(false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
