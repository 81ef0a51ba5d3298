/*
 * Drives a birthday cake sequence: three layer objects are filled with colored toppings from blue,
 * pink and yellow bottles, the candles are lit, and the surprise is handed over. placeLayers fills
 * the first layer still tagged Untagged with the bottle's material, advances the ObjectiveManager
 * and unlocks the next bottle. Once all three layers carry a tag, the cake becomes pickable and
 * the table is enabled. give_surprise locks the player, shows a dialog and starts the wife
 * walking; follow_him runs two seconds later to release the player and start the follow.
 */
using UnityEngine;
using UnityEngine.UI;

public class decorate_cake : MonoBehaviour
{
    /// <summary>
    /// Index 0 is used for the blue bottle, 1 for pink and 2 for yellow.
    /// </summary>
    public Material[] mat;
    /// <summary>
    /// A layer tagged Untagged counts as empty; filling one retags it topping, so layers fill in
    /// the order L1, L2, L3.
    /// </summary>
    public GameObject L1, L2, L3;
    public GameObject candles;
    public GameObject wife;
    public GameObject table;
    public void lightCandles()
    {
        candles.SetActive(true);
        wife.tag = "UseItem";
    }
    public void give_surprise()
    {
        FindObjectOfType<PlayerController>().isBusy = true;
        FindObjectOfType<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey! Honey Happy Birthday, Come with Me!");


        wife.GetComponent<Animator>().SetBool("Walk", true);
        // Invoke calls the method by name, so the string must keep matching follow_him.
        Invoke("follow_him", 2f);

    }
    void follow_him()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        FindObjectOfType<follow_Husband_surprise>().Move();
        FindObjectOfType<PlayerController>().isBusy = false;
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();

    }
    public void placeLayers(string item)
    {
        Debug.Log("Decorating: " + item);
        if (item == "BLUE_bottle_toppings")
        {
            if (L1.CompareTag("Untagged"))
            {
                L1.tag = "topping";
                L1.GetComponent<Renderer>().material = mat[0];
                L1.SetActive(true);
                // Only the blue bottle's first layer disables the plate collider here; the pink
                // bottle disables it on every call.
                FindObjectOfType<MakeCake>().cake_plate.GetComponent<BoxCollider>().enabled = false;
            }

            else if (L2.CompareTag("Untagged"))
            {
                L2.tag = "topping";
                L2.GetComponent<Renderer>().material = mat[0];
                L2.SetActive(true);
            }

            else if (L3.CompareTag("Untagged"))
            {
                L3.tag = "topping";
                L3.GetComponent<Renderer>().material = mat[0];
                L3.SetActive(true);
            }
            // Blue and pink advance the objective and reveal the next bottle by enabling its
            // collider and first child. Yellow has no next bottle and does not advance the
            // objective in its branch.
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GameObject.Find("PINK_bottle_toppings").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("PINK_bottle_toppings").transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (item == "PINK_bottle_toppings")
        {
            FindObjectOfType<MakeCake>().cake_plate.GetComponent<BoxCollider>().enabled = false;
            if (L1.CompareTag("Untagged"))
            {
                L1.tag = "topping";
                L1.GetComponent<Renderer>().material = mat[1];
                L1.SetActive(true);
            }
            else if (L2.CompareTag("Untagged"))
            {
                L2.tag = "topping";
                L2.GetComponent<Renderer>().material = mat[1];
                L2.SetActive(true);
            }
            else if (L3.CompareTag("Untagged"))
            {
                L3.tag = "topping";
                L3.GetComponent<Renderer>().material = mat[1];
                L3.SetActive(true);
            }
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GameObject.Find("YELLOW_bottle_toppings").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("YELLOW_bottle_toppings").transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (item == "YELLOW_bottle_toppings")
        {
            if (L1.CompareTag("Untagged"))
            {
                L1.tag = "topping";
                L1.GetComponent<Renderer>().material = mat[2];
                L1.SetActive(true);
            }
            else if (L2.CompareTag("Untagged"))
            {
                L2.tag = "topping";
                L2.GetComponent<Renderer>().material = mat[2];
                L2.SetActive(true);
            }
            else if (L3.CompareTag("Untagged"))
            {
                L3.tag = "topping";
                L3.GetComponent<Renderer>().material = mat[2];
                L3.SetActive(true);
            }
        }
        // Checked after every call, whatever the item: blue, then pink, then yellow fills L1 to L3
        // and makes three NextObjective calls in all, the last one here.
        if (L1.tag != "Untagged" && L2.tag != "Untagged" && L3.tag != "Untagged")
        {
            tag = "PickableItem";
            transform.GetComponent<BoxCollider>().enabled = false;
            transform.GetComponent<BoxCollider>().enabled = true;
            table.SetActive(true);
            table.GetComponent<BoxCollider>().enabled = true;
            table.transform.GetChild(0).gameObject.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();


        }
    }
}
