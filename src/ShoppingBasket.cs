/*
 * Counts items dropped in the basket and shows a two-second message for names containing Good or
 * Bad. At the tenth item it advances the objective, takes the basket out of the player's hand and
 * enables the counter's collider.
 */
using UnityEngine;

public class ShoppingBasket : MonoBehaviour
{
    int itemsCount;
    public GameObject counter;
    public GameObject Items;

    // Start is called before the first frame update
    void Start()
    {
        itemsCount = 0;
    }

    public void OnItemPlaced(GameObject item)
    {
        // Every call counts, whatever the item's name, so the same item placed twice counts twice.
        itemsCount++;
        if (item.name.Contains("Good"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Good item purchased..  :D");
            Invoke("HideShow", 2f);
        }
        else if (item.name.Contains("Bad"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Bad choice!!  Item not required..  :(");
            Invoke("HideShow", 2f);
        }

        // The check is exact equality, so the finishing steps run once, at the tenth item only.
        if (itemsCount == 10)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "All items purchased...  Now go back to the Counter...");
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            Invoke("HideShow", 2f);
            GameObject.FindGameObjectWithTag("Player").GetComponent<HandPosition>().basketInHand = false;
            counter.GetComponent<BoxCollider>().enabled = true;
        }
    }

    void HideShow()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Bad choice!!  Item not required..  :(");
    }
}
