/*
 * Runs a fetch task. ThrowBall turns the player along direction, plays the throw and locks
 * movement, and 1.5 seconds later switches on CatBallTask on the cat and, if set, on the boy.
 * GotBackBall works once: it frees the player and completes the quest task two seconds later.
 */
using UnityEngine;

public class PlayTask : MonoBehaviour
{
    public Transform direction;
    public GameObject cat;
    public GameObject boy;
    public bool BallBroughtBack;
    bool ballThrow;

    public void ThrowBall()
    {
        // ballThrow is never cleared, so only the first call throws.
        if (!ballThrow)
        {
            GameObject.FindWithTag("Player").transform.localEulerAngles = direction.localEulerAngles;

            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("throw");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            ballThrow = true;
            Invoke("ActiveDog", 1.5f);
        }
    }

    void ActiveDog()
    {
        cat.GetComponent<CatBallTask>().active = true;
        if (boy != null)
        {
            boy.GetComponent<CatBallTask>().active = true;
        }
    }

    public void GotBackBall()
    {
        if (!BallBroughtBack)
        {
            BallBroughtBack = true;
            Invoke("EndTask", 2);
        }
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
