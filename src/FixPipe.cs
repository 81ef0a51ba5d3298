/*
 * Drives a two-step pipe repair. The first item used must have "CorrectTool" in its name; it stops
 * the leak and swaps which collider is active. After that the item must contain "CorrectPipe",
 * which freezes the player and opens the minigame. The clog flag records which step is current,
 * and a wrong item at either step shows a dialog that is closed two seconds later. The minigame
 * result comes back through EndTaskWon or EndTaskLost, which free the player and report to the
 * quest system.
 */
using UnityEngine;

public class FixPipe : MonoBehaviour
{
    public GameObject leakage;
    public GameObject MiniGame;
    public GameObject hole;
    public GameObject pipeMarker;
    bool clog;
    public Collider[] colliders;
    public GameObject[] glows;
    void Awake()
    {
        colliders = GetComponents<Collider>();
        // Collider 0 stays off until the tool step is done and collider 1 is active first, so the
        // object needs at least two colliders.
        colliders[0].enabled = false;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WATERLEAK);

    }

    public void OnFixedPipeUsed(string item)
    {
        if(!clog)
        {
            if (item.Contains("CorrectTool"))
            {
                glows[0].SetActive(false);
                clog = true;
                leakage.SetActive(false);
                colliders[1].enabled = false;
                colliders[0].enabled = true;
                SingeltonBase<SoundManager>.Instance.StopSoundLoop();
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong tool...  Bring the right one.. ");
                Invoke("deleteDialog", 2f);
            }
        }
        else if(clog)
        {
            if (item.Contains("CorrectPipe"))
            {
                glows[1].SetActive(false);
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                MiniGame.SetActive(true);
            }
            else
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong pipe...  Go and buy the right one.. ");
                Invoke("deleteDialog", 2f);
            }
        }
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Wrong pipe...  Go and buy right one.. ");
    }

    public void EndTaskWon()
    {
        hole.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

    public void EndTaskLost()
    {
        // A lost minigame brings the leak back into view.
        leakage.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }
}
