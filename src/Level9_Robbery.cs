using UnityEngine;

/// <summary>
/// A robbery: reaching the end point brings out the robber and the attack button, and hitting him
/// hitsToStop times stops the robbery and completes the task.
/// </summary>
public class Level9_Robbery : MonoBehaviour
{
    /// <summary>
    /// Hidden until the robbery starts.
    /// </summary>
    public GameObject robber;
    public int hitsToStop = 3;

    bool robberyStarted;
    int hits;
    bool ended;

    void Start()
    {
        robberyStarted = false;
        hits = 0;
        robber.SetActive(false);
    }

    /// <summary>
    /// Called when the player runs into the end point. Only the first call counts.
    /// </summary>
    public void StartRobbery()
    {
        if (robberyStarted)
        {
            return;
        }

        robberyStarted = true;
        robber.SetActive(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.AttackButton, true);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

    /// <summary>
    /// The "attack" button. Presses before the robbery starts or after it is stopped do nothing.
    /// </summary>
    public void attackButtonClicked()
    {
        if (!robberyStarted || ended)
        {
            return;
        }

        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("attack");
        hits++;
        if (hits >= hitsToStop)
        {
            ended = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.AttackButton, false);
            robber.SetActive(false);
            Invoke("EndTask", 2f);
        }
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
