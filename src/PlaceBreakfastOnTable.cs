/*
 * Two steps around a breakfast: StartBehavior advances the objective, frees the player, makes the
 * deep pan pickable, untags the used item, hides the use button and shows the place point.
 * PlaceBreakfast then shows both meat objects and ends the task three seconds later.
 */
using UnityEngine;

public class PlaceBreakfastOnTable : MonoBehaviour
{
    public GameObject placeItem, meat1, meat2, deepPan, useIteam;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartBehavior()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        deepPan.tag = "PickupItem";
        useIteam.tag = "Untagged";
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        placeItem.SetActive(true);
    }

    public void PlaceBreakfast()
    {
        meat1.SetActive(true);
        meat2.SetActive(true);
        Invoke("EndTask", 3);
    }

    private void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
