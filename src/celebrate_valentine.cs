/*
 * On start, hides the level targets and removes the tags from the DadCar and BonusCar objects if
 * they exist. It then clears the player's busy state and marks the current quest task complete.
 */
using UnityEngine;

public class celebrate_valentine : MonoBehaviour
{
    // Start is called before the first frame update
    GameObject Player;
    void Start()
    {
        
        Player = GameObject.FindGameObjectWithTag("Player");
        GameObject.FindObjectOfType<LevelTargets>().DisableTarget();
        if (GameObject.Find("DadCar"))
        {
            // Untagging stops lookups by tag from finding these cars.
            GameObject.Find("DadCar").tag = "Untagged";
        }
        if (GameObject.Find("BonusCar"))
        {
            GameObject.Find("BonusCar").tag = "Untagged";
        }

        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindObjectOfType<QuestSystem>().TaskComplete();
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }
}
