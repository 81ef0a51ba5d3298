/*
 * Handles one of three meat drop spots that point to the other two through drop1 and drop2. When
 * the Grill's FindPetFood reports hasPlate, MeatDrop marks this spot dropped, disables its
 * collider and the use button, plays the put-down animation and spawns meat at the spot's origin,
 * and frees the player three seconds later.
 */
using UnityEngine;


/// <summary>
/// Defines logic to place meat in the scene.
/// </summary>
public class DropMeat : MonoBehaviour
{
    public bool dropped;
    public GameObject meat;
    public DropMeat drop1;
    public DropMeat drop2;

    /// <summary>
    /// On successful placement of meat in the scene.
    /// </summary>
    public void MeatDrop()
    {
        if (GameObject.Find("Grill").GetComponent<FindPetFood>().hasPlate)
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            dropped = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            GetComponent<BoxCollider>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("pickBag");
            GameObject go = Instantiate(meat);
            go.transform.parent = transform;
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localEulerAngles = new Vector3(90, 0, 0);
            Invoke("ResetPlayer", 3f);
            // Only the spot filled last sees both of the others dropped, so the plate is hidden
            // and the task ends just once; filling spots A, B, then C ends it on C.
            if (drop1.dropped && drop2.dropped)
            {
                GameObject.Find("PlateBBQ").SetActive(false);
                Invoke("EndTask", 3);
            }
        }
    }

    // Reset the player from busy state.
    void ResetPlayer()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }

    /// <summary>
    /// End this task.
    /// </summary>
    void EndTask()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
