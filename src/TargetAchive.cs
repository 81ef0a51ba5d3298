/*
 * Trigger at a driving destination. When the object named DadCar enters, it hides the first child
 * marker, frees the player and freezes the car's rigidbody.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Utility;

public class TargetAchive : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {

        if (other.transform.name == "DadCar")
        {
            transform.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // Turning off this collider means the trigger fires only once.
            GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(HideCar(other.gameObject));
        }
    }

    IEnumerator HideCar(GameObject other)
    {
        // The half-second wait lets the frozen car settle before the player gets out.
        yield return new WaitForSeconds(0.5f);
        UserPrefs.CurrentCarInPlayerUse.OnExitFromCar();
        yield return new WaitForSeconds(4);
        // Only a School-tagged target starts the kid walking, with animator Speed 0.5 and
        // AutoMoveAndRotate, before the task completes.
        if (this.gameObject.transform.tag == "School")
        {
            GameObject.FindGameObjectWithTag("KidToSchool").GetComponent<Animator>().SetFloat("Speed", 0.5f);
            GameObject.FindGameObjectWithTag("KidToSchool").GetComponent<AutoMoveAndRotate>().enabled = true;
        }
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
