/*
 * When an object named TennisBall enters this trigger, it hides the ball and has the manager score
 * the rally.
 */
using UnityEngine;
using UnityEngine.UI;

public class TennisBoundryDetection : MonoBehaviour
{
    public TennisGameManager manager;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "TennisBall")
        {
            other.gameObject.SetActive(false);
            manager.OnBallCollideWithWall();
        }
    }
}
