/*
 * Plays a short scripted instructor scene. Instructor places the player at a set spot, marks them
 * busy, gives the camera a fixed view and hides the gameplay UI. A self-rescheduling ChangeDialogs
 * then shows three lines, and afterwards Reset restores control, enables the gym objects and
 * advances the objective.
 */
using UnityEngine;

public class TriggerDialog : MonoBehaviour
{
    public Transform cam;
    public Transform player;
    public GameObject[] gym;
    int dialog;
    public void Instructor()
    {
        tag = "Untagged";
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(player);
        FindObjectOfType<PlayerController>().isBusy = true;
        // Zeroing motion stops the walk animation, since the busy player may have been moving when
        // the scene began.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
        FindObjectOfType<SmoothFollow>().target = cam;
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        Invoke("ChangeDialogs", 2f);
    }
    /// <summary>
    /// dialog counts calls and picks the step; timed from Instructor, the lines appear at 2, 4 and
    /// 8 s, the box closes at 12 s and Reset runs at 14 s.
    /// </summary>
    void ChangeDialogs()
    {
        dialog++;
        switch (dialog)
        {
            case 1:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello, there!");
                Invoke("ChangeDialogs", 2f);
                break;
            case 2:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Your today's task will be to complete 4 exercises."); 
                Invoke("ChangeDialogs", 4f);
                break;
            case 3:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "You have to work on each exercise for 20-25 minutes.");
                Invoke("ChangeDialogs", 4f);
                break;
            case 4:
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
                Invoke("Reset", 2f);
                break;
        }
    }

    void Reset()
    {
        FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
        // Requires the Player-tagged object to have a child named CameraFollow, which becomes the
        // camera target again.
        FindObjectOfType<SmoothFollow>().target = GameObject.FindGameObjectWithTag("Player").transform.Find("CameraFollow").transform;
        FindObjectOfType<PlayerController>().isBusy = false;
        foreach (GameObject g in gym)
        {
            g.SetActive(true);
        }
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
