/*
 * Drives a cake-making minigame by enabling colliders one stage at a time. Adding Egg unlocks the
 * chicken bowl and adding ChickenBowl unlocks the chocolate. Once all three ingredient flags are
 * set, the pan becomes pickable and the oven appears. OnOven starts a ten-second on-screen count,
 * after which the cake plate and bottle appear and isOven is set, so SetDepan then routes to
 * SetCakePlat. Each stage advances ObjectiveManager, and TaskEnd frees the player and completes
 * the quest task.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeCake : MonoBehaviour
{
    public bool isEgg;
    public bool isChicken;
    public bool isChoco;
    public bool isOven;
    public bool isDeepan;
    public GameObject mixture;
    public GameObject oven;
    public GameObject poured;
    public GameObject cake_plate;
    public GameObject deepPan;
    public GameObject bottle;
    public GameObject chickenbowl;
    public GameObject choco;
    int time;
    Text timer;

    private void Start()
    {
        // Removes the tags from DadCar and BonusCar when they exist, so tag-based lookups no
        // longer match them during this level.
        if (GameObject.Find("DadCar"))
        {
            GameObject.Find("DadCar").tag = "Untagged";
        }
        if (GameObject.Find("BonusCar"))
        {
            GameObject.Find("BonusCar").tag = "Untagged";
        }
    }

    void disable_target()
    {
        FindObjectOfType<LevelTargets>().DisableTarget();
    }
    public void addItemsInPan(string item)
    {
        Debug.Log("Item to pan:" + item);
        // Each ingredient disables the pan collider and enables the next item's collider and first
        // child, which enforces the order Egg, ChickenBowl, choco_Bowl; a repeated item still
        // advances the objective again.
        if (item == "Egg")
        {
            isEgg = true;
            poured.gameObject.SetActive(true);
            chickenbowl.GetComponent<BoxCollider>().enabled = true;
            chickenbowl.transform.GetChild(0).gameObject.SetActive(true);
            deepPan.GetComponent<BoxCollider>().enabled = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else if (item == "ChickenBowl")
        {
            isChicken = true;
            poured.gameObject.SetActive(true);
            choco.GetComponent<BoxCollider>().enabled = true;
            choco.transform.GetChild(0).gameObject.SetActive(true);
            deepPan.GetComponent<BoxCollider>().enabled = false;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else if (item == "choco_Bowl")
        {
            // choco_Bowl advances no objective here; its step is counted by the all-ingredients
            // block below.
            isChoco = true;
            mixture.SetActive(true);
        }
        // The flags are never cleared, so once all three are set, any later call re-runs this
        // block.
        if (isChoco && isChicken && isEgg)
        {
            deepPan.transform.tag = "PickableItem";
            deepPan.transform.GetComponent<BoxCollider>().enabled = false;
            deepPan.transform.GetComponent<BoxCollider>().enabled = true;
            deepPan.transform.Find("glow").gameObject.SetActive(false);
            oven.gameObject.SetActive(true);
            oven.transform.GetChild(1).gameObject.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }
    public void SetDepan()
    {
        if (isOven)
        {
            SetCakePlat();
        }
        else
        {
            deepPan.GetComponent<BoxCollider>().enabled = true;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        
    }
    public void SetCakePlat()
    {
        cake_plate.GetComponent<BoxCollider>().enabled = true;
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }
    public void OnOven()
    {
        oven.tag = "Untagged";
        Debug.Log("on");
        SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(true);
        oven.transform.GetChild(0).gameObject.SetActive(true);
        oven.transform.GetChild(1).gameObject.SetActive(false);
        timer = SingletonForScripts<References>.Instance.DigitalTimer;
        timer.text = "00:00";
        Invoke("startTimer", 1.0f);
    }
    void startTimer()
    {
        Debug.Log("time started");
        time++;
        // time counts whole seconds; after the fifth tick, for example, the display reads 00:05.
        timer.text = "00:" + time.ToString("00");
        // Reschedules itself once a second until time reaches 10. time is never reset, so a second
        // OnOven would show 11 and finish at its first tick.
        if (time < 10)
        {
            Invoke("startTimer", 1.0f);
        }
        else
        {
            // Together with the call below, this advances the objective list by two steps.
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(false);
            oven.transform.GetChild(0).gameObject.SetActive(false);
            isOven = true;
            cake_plate.SetActive(true);
            cake_plate.GetComponent<BoxCollider>().enabled = false;
            cake_plate.transform.Find("glow").gameObject.SetActive(false);
            bottle.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            SingeltonBase<SoundManager>.Instance.StopSoundLoop();
        }

    }
    public void TaskEnd()
    {
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
