/*
 * Walks the objects in levelObjectives in order, with count as the shared index, so that at most
 * one objective has its BoxCollider, first child and optional "glow" child switched on. Start
 * hides the car-enter button and switches on objective 0. Depending on objective 0's name or this
 * object's tag, Start also hides dadCar at once or after 5 seconds. Each SetNextItem call switches
 * off the current objective, advances count, tells ObjectiveManager and switches on the next one.
 * On the last objective it instead runs the level-specific end effects, frees the player and
 * reports TaskComplete to QuestSystem.
 */
using UnityEngine;

public class CleanHouse : MonoBehaviour
{
    public GameObject[] levelObjectives;
    /// <summary>
    /// Index of the current objective; it stays between 0 and levelObjectives.Length - 1 because
    /// SetNextItem only increments it while count &lt; Length - 1.
    /// </summary>
    int count = 0;
    private void Start()
    {
        if (SingletonForScripts<References>.Instance.CarEnterButton.activeSelf)
        {
            SingletonForScripts<References>.Instance.CarEnterButton.SetActive(false);
        }
        // Start assumes at least one objective; an empty array fails on this index.
        levelObjectives[count].GetComponent<BoxCollider>().enabled = true;
        levelObjectives[count].transform.GetChild(0).gameObject.SetActive(true);
        // Only objective 0's name is checked: "SickBaby" hides dadCar after 5 seconds through
        // Invoke, "SickBabyCar" hides it immediately.
        if (levelObjectives[0].transform.name == "SickBaby")
        {
            Invoke("DeActiveCar", 5);
        }
        else if (levelObjectives[0].transform.name == "SickBabyCar")
        {
            SingletonForScripts<References>.Instance.dadCar.SetActive(false);
        }
        // The Picnic tag check is independent of the name checks, so it can also hide dadCar.
        if((gameObject.transform.tag == ("Picnic")))
        {
            DeActiveCar();
        }
    }
    void DeActiveCar()
    {
        SingletonForScripts<References>.Instance.dadCar.SetActive(false);
    }
    public void SetNextItem()
    {
        Debug.Log("Count :" + count);
        // Example with 3 objectives: calls at count 0 and 1 advance to 1 and 2; the third call, at
        // count 2, takes the else branch, and any later call repeats it because count no longer
        // changes.
        if (count < levelObjectives.Length - 1)
        {
            levelObjectives[count].GetComponent<BoxCollider>().enabled = false;

            levelObjectives[count].transform.GetChild(0).gameObject.SetActive(false);
            // Find returns null when there is no "glow" child, and the implicit bool test then
            // skips it.
            if(levelObjectives[count].transform.Find("glow"))
            {
                levelObjectives[count].transform.Find("glow").gameObject.SetActive(false);
            }
            count++;
            // NextObjective is called only on a real advance, between switching off the old
            // objective and switching on the new one.
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            levelObjectives[count].GetComponent<BoxCollider>().enabled = true;
            levelObjectives[count].transform.GetChild(0).gameObject.SetActive(true);
            if (levelObjectives[count].transform.Find("glow"))
            {
                levelObjectives[count].transform.Find("glow").gameObject.SetActive(true);
            }

        }
        else
        {
            levelObjectives[count].GetComponent<BoxCollider>().enabled = false;

            levelObjectives[count].transform.GetChild(0).gameObject.SetActive(false);
            // Only the first matching case of this else-if chain runs: "Babby" on the first
            // objective, "BabyInCar" on the last, or "DogFood" on the first, but only when a
            // "SheepDog_new" object exists.
            if(levelObjectives[0].transform.name == "Babby")
            {
                levelObjectives[0].GetComponent<Animator>().SetTrigger("KidPlaying");
              
                levelObjectives[0].transform.position = new Vector3(10.488f, 0.604f, -44.084f);
                levelObjectives[0].transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else if (levelObjectives[levelObjectives.Length - 1].transform.name == ("BabyInCar"))
            {
                SingletonForScripts<References>.Instance.dadCar.SetActive(true);
            }
            else if ((levelObjectives[0].transform.name == ("DogFood")) && GameObject.Find("SheepDog_new"))
            {
                GameObject.Find("SheepDog_new").GetComponent<Animator>().SetBool("dogEat", true);
            }
            if (levelObjectives[count].transform.Find("glow"))
            {
                levelObjectives[count].transform.Find("glow").gameObject.SetActive(false);
            }
            // The PlayGround check stands alone, so it runs alongside whichever name case matched
            // above.
            if ((gameObject.transform.tag == ("PlayGround")))
            {
                gameObject.transform.Find("slide+getup").transform.GetChild(0).gameObject.SetActive(true);
                gameObject.transform.Find("slide+getup").transform.GetChild(1).gameObject.SetActive(true);
                gameObject.transform.Find("slide+getup").gameObject.GetComponent<Animator>().enabled = true;
                gameObject.transform.Find("slide+getup").gameObject.GetComponent<ITweenMagic>().enabled = true;
            }
            // Needs an object tagged Player that carries a PlayerController.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete();

        }

    }
}
