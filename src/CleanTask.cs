/*
 * Sits on a patch trigger whose kind is set by the grass or dirt flags, and clears the patch once
 * when the right tool enters it. A grass patch is cleared when an object named LawnMower enters
 * while a LawnTask exists: the mower's leaves are shown, the player is frozen and LawnTask.Remove
 * is called, and half a second later the leaves are hidden, a grasscut effect is spawned and the
 * patch is destroyed. A dirt patch is cleared when the player enters holding something named
 * vacuum, which plays the vacuum animation for 1.6 seconds. A player who enters empty-handed sees
 * a hint, and OnTriggerExit hides it again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles all Cleaning task.
/// </summary>
public class CleanTask : MonoBehaviour
{
    public bool grass;
    public bool dust;
    public bool dirt;
    /// <summary>
    /// Set on the first successful clean so that later trigger entries do nothing before the object
    /// is destroyed.
    /// </summary>
    bool clean;

    private void OnTriggerEnter(Collider c)
    {
        if (!clean)
        {
            // If collider is bush trim it with help of lawn mower.
            if (c.gameObject.transform.name.Contains("LawnMower") && grass)
            {
                if (FindObjectOfType<LawnTask>())
                {
                    c.gameObject.GetComponent<LawnMowerTask>().LeaveShowHide(true);
                    clean = true;
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                    FindObjectOfType<LawnTask>().Remove();
                    Invoke("HideLeaves", 0.5f);
                    Invoke("OnEnd", 0.5f);
                }
                // Every LawnMower entry on a grass patch returns here, so it never falls through
                // to the player branch, even when no LawnTask is present.
                return;
            }
            // Clean dirt with help of player and vacuum cleaner (a grass patch only gives its hint)
            else if ((dirt || grass) && c.gameObject.CompareTag("Player"))
            {
                if (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null)
                {
                    // Holding something that is not a vacuum, or holding a vacuum on a grass-only
                    // patch, does nothing and shows no hint.
                    if (c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum") && dirt)
                    {

                        {
                            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("vacuum");
                            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
                            clean = true;
                            Invoke("HideVacuumair", 1f);
                            Invoke("OnEnd", 1.6f);
                        }
                    }
                }
                else
                {
                    // A player holding nothing gets one hint per flag that is set, so a patch with
                    // both grass and dirt makes both calls, with dirt last.
                    if (c.gameObject.CompareTag("Player"))
                    {
                        if (grass)
                        {
                            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this grass patch");
                        }
                        if(dirt)
                        {
                            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this dirt patch");
                        }
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            if (grass)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this grass patch");
            }
            if (dirt)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this dirt patch");
            }
        }
    }
    // Hide the Leaves.
    void HideLeaves()
    {
        // Reaches the mower through the player's ToUse reference, so the player must still be
        // using the mower half a second after it entered.
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToUse.gameObject.GetComponent<LawnMowerTask>().LeaveShowHide(false);
        // The effect is placed at the patch's x and z at a fixed height of -0.174.
        Instantiate(Resources.Load("Effects/grasscut") as GameObject, new Vector3(transform.position.x, -0.174f, transform.position.z), Quaternion.identity);
    }
    // Hide the vacuumAir.

    void HideVacuumair()
    {
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        // The vacuum path also calls LawnTask.Remove, one second in, right after the vacuum's
        // first child is switched off.
        FindObjectOfType<LawnTask>().Remove();
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // Destroying the patch cancels its pending Invokes, and the delay for this call is never
        // shorter than the one for HideLeaves or HideVacuumair.
        Destroy(gameObject);
    }
}
