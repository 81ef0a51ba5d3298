/*
 * A trigger that closes the shopping step when the player enters: it thanks the player, advances
 * the objective, marks the doorway's shopping done, shows its kitchen and hides the shop.
 */
using UnityEngine;

public class GroceryCounter : MonoBehaviour
{
    public GameObject doorway;
    public GameObject shop;

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player" )
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks for shopping. Have a good day Ma'am... :) ");
            // Disabling the collider stops a second entry from repeating these steps.
            GetComponent<BoxCollider>().enabled = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            doorway.GetComponent<DoorwayScript>().shoppingDone = true;
            doorway.GetComponent<DoorwayScript>().kitchen.SetActive(true);
            shop.SetActive(false);
            Invoke("HideShow", 2);
        }
    }
    public void HideShow() {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Thanks for shopping. Have a good day Ma'am... :) ");
    }
}
