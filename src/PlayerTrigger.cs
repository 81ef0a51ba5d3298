/*
 * Teleports the player between the MoveOutSide and MoveInSide objects when touching either one,
 * with a screen fade. Move blocks further teleports for five seconds, so landing on the other
 * trigger does not send the player straight back.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour
{
    bool Move;
    void OnTriggerEnter(Collider c)
    {
        if (c.name.Equals("MoveOutSide") && !Move)
        {
            transform.position = GameObject.Find("MoveInSide").transform.position;
            Move = true;
            Invoke("Reset", 5f);
            StartCoroutine(SingletonForScripts<References>.Instance.FadeIn());
        }

        if (c.name.Equals("MoveInSide") && !Move)
        {
            transform.position = GameObject.Find("MoveOutSide").transform.position;
            Move = true;
            Invoke("Reset", 5f);
            StartCoroutine(SingletonForScripts<References>.Instance.FadeIn());
        }
    }

    void Reset()
    {
        Move = false;
    }
}
