using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles logic to kills all Ants in the scene.
/// </summary>
public class AntInfestation : MonoBehaviour
{
    int killCount = 0;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void KillAnts(GameObject ants)
    {
        if (GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp
            && GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.name.Contains
            ("BugKillerSpray"))
        {
            // Turn the ant particles red and remove the ants shortly after.
            ants.transform.GetChild(3).gameObject.GetComponent<ParticleSystem>().startColor = Color.red;
            // Its trigger is turned off, so the nest is not offered, nor counted, again meanwhile.
            ants.GetComponent<Collider>().enabled = false;
            // The ants object is destroyed two seconds later, so the red particles stay visible in
            // the meantime.
            StartCoroutine(destroyObject(ants, 2f));
            killCount++;
            // The quest task completes on the third successful spray; each spray also advances one
            // objective from the coroutine.
            if (killCount >= 3) {
                GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
            }
        }
        else
        {
            // Without the bug spray in hand, only a hint is shown for three seconds and the kill
            // count is unchanged.
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Find the bug spray first.");
            StartCoroutine(SingletonForScripts<TutorialManager>.Instance.HideDialogueBox(3));
        }
    }

    IEnumerator destroyObject(GameObject gObject, float time)
    {
        yield return new WaitForSeconds(time);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        Destroy(gObject);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
}
