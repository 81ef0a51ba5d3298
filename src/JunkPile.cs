/*
 * Handles one dirt patch. Entering it while holding the vacuum plays a timed sequence on the
 * player, reports the patch to Level11aClean, and then destroys the patch.
 */
using System.Collections.Generic;
using UnityEngine;

public class JunkPile : MonoBehaviour
{
    bool clean;

    /// <summary>
    /// A vacuum-carrying player cleans the patch once; a player without the vacuum gets a prompt.
    /// </summary>
    private void OnTriggerEnter(Collider c)
    {
        if (!clean)
        {
            if (c.gameObject.CompareTag("Player"))
            {
                // ToPickUp is checked for null first, so a player holding nothing gets the prompt.
                if (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null &&
                   c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum"))
                {
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("vacuum");
                    GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp
                    .transform.GetChild(0).gameObject.SetActive(true);
                    // Set at once so that entering the trigger again during the 1.6 second
                    // sequence does not restart it.
                    clean = true;
                    // After 1 second the vacuum's first child, turned on above, is hidden and the
                    // patch is counted; at 1.6 seconds the player is freed and the patch is
                    // destroyed.
                    Invoke("HideVacuumair", 1f);
                    Invoke("OnEnd", 1.6f);
                }
                else
                {
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this dirt patch");
                }
            }
        }  
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            // Leaving hides the prompt whether or not it was shown.
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this dirt patch");
        }
    }
    void HideVacuumair()
    {
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp
                   .transform.GetChild(0).gameObject.SetActive(false);
        FindObjectOfType<Level11aClean>().Remove();
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Destroy(gameObject);
    }
}
