/*
 * On Start, hides the horn and exit buttons held by the References singleton, then deactivates any
 * active scene objects named Horn or Exit.
 */
using UnityEngine;


public class DisableHornExitButton : MonoBehaviour
{
    void Start()
    {
        SingletonForScripts<References>.Instance.hornBtn.SetActive(false);
        SingletonForScripts<References>.Instance.exitBtn.SetActive(false);
        // GameObject.Find returns null when no active object has that name, so the check skips a
        // missing object.
        if (GameObject.Find("Horn"))
        {
            GameObject.Find("Horn").SetActive(false);
        }
        if (GameObject.Find("Exit"))
        {
            GameObject.Find("Exit").SetActive(false);
        }
    }

}
