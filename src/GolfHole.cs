using UnityEngine;

/// <summary>
/// The cup of a mini-golf hole: the ball of the hole being played rolling into it is potted.
/// </summary>
public class GolfHole : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        MiniGolf golf = FindObjectOfType<MiniGolf>();
        if (golf && golf.index < golf.data.Length && other.gameObject == golf.data[golf.index].golfBall)
        {
            golf.OnBallPot();
        }
    }
}
