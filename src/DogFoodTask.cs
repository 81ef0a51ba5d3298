/*
 * Feeds the dog. PutFood starts the dog's eating animation, shows this object's first child,
 * detaches and hides the item the player holds, clears ToPickUp so nothing stays held, and
 * completes the quest task.
 */
using UnityEngine;

/// <summary>
/// Logic to feed the dog.
/// </summary>
public class DogFoodTask : MonoBehaviour
{
    public GameObject dog;
    public void PutFood()
    {
        dog.GetComponent<Animator>().SetBool("dogEat", true);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.SetParent(null);
        GameObject.FindGameObjectWithTag("Player").GetComponent<InteractionManager>().ToPickUp.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<InteractionManager>().ToPickUp = null;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
