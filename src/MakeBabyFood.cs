/*
 * Drives a staged food-making sequence over AllItems and the glow objects in AllItemsGlow at the
 * same indices. Each SetAllItems call switches off every item's collider and glow, then enables
 * only the item at counterForItems and increments the counter. Once counterForItems reaches
 * CountValue, the player is moved into the feeding pose and the task completes. On an object not
 * named "plate", step 2 instead shows fire and smoke and runs the 10-second TimerStart countdown,
 * which enables item 2 when it ends. Update reveals LastItem once both it and SecounLastitem are
 * hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MakeBabyFood : MonoBehaviour
{
    public bool CheckTimer;
    bool timerStarted;

    /// <summary>
    /// Index of the next item to enable; AllItems and AllItemsGlow must hold entries up to
    /// CountValue - 1.
    /// </summary>
    public int counterForItems;
    int counterForItems2 = 0;

    public GameObject[] AllItems;
    public GameObject[] AllItemsGlow;
    public GameObject[] ItemsInPen;
    public GameObject SecounLastitem;
    public GameObject LastItem;
    public GameObject Pen;

    public int CountValue;
    public Transform FinalPositionOfBabySitter;
    public GameObject GlowEffectBlowThePen;

    private bool CheckSound = false;
    int countdown = 10;
    private void Start()
    {
        SetAllItems();
        
    }
    public void SetAllItems()
    {
        Debug.Log("Items:" + counterForItems);
        // AllItemsGlow is indexed with AllItems' length, so it must be at least as long.
        for (int i = 0; i < AllItems.Length; i++)
        {
            AllItems[i].GetComponent<BoxCollider>().enabled = false;
            AllItemsGlow[i].SetActive(false);
        }

        // When the counter equals CountValue, this completion block runs and the later enabling
        // block is skipped by its < test.
        if (counterForItems >= CountValue)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("FeedingBaby");
            GameObject.FindGameObjectWithTag("Player").transform.position = FinalPositionOfBabySitter.position;
            GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = FinalPositionOfBabySitter.eulerAngles;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete();
            SoundManager.Instance.StopLoopedSound();
        }

        // The return skips enabling item 2 here; TimerStart enables it and increments the counter
        // when the countdown reaches zero.
        if ((counterForItems == 2))
        {
            if (gameObject.transform.name != "plate")
            {
                FindObjectOfType<LevelTargets>().transform.Find("FireSmall03").gameObject.SetActive(true);
                FindObjectOfType<LevelTargets>().transform.Find("smoke").gameObject.SetActive(true);
                Debug.Log("Smoke and Fire");
                References.Instance.Timer_Digital.SetActive(true);
                SoundManager.Instance.PlayLoopedSound(GameManager.SoundState.BUBBLESOUND);
                StartCoroutine(TimerStart());
                return;
            }
        }
        // At step 3 this object's own collider and the pen glow turn off, and item 3 is shown
        // before it is enabled below.
        if(counterForItems == 3)
        {      
                GetComponent<BoxCollider>().enabled = false;
                GlowEffectBlowThePen.SetActive(false);
                AllItems[counterForItems].SetActive(true);

        }
        // Example with CountValue 5 and counterForItems 0: item 0 gets its collider and glow, and
        // the counter becomes 1, ready for the next call.
        if ((counterForItems < CountValue))
        {
            Debug.Log("Counter Value:" + counterForItems);
            // A plate shows its hidden item at index 3, any other object at index 4; the other
            // items are only given colliders and glows.
            if(gameObject.transform.name == "plate")
            {
                if (counterForItems == 3)
                    AllItems[counterForItems].SetActive(true);               
            }
            else
            {
                if (counterForItems == 4)
                    AllItems[counterForItems].SetActive(true);
            }
            Debug.Log("Counter Value : " + counterForItems);
            AllItems[counterForItems].GetComponent<BoxCollider>().enabled = true;
            AllItemsGlow[counterForItems].SetActive(true);
            counterForItems++;
        }
    }
    public void ShowItemsInPen()
    {
        // Reveals one pen item per call; after ItemsInPen.Length - 1 items, further calls do
        // nothing.
        if((counterForItems2 < ItemsInPen.Length - 1))
        {
            ItemsInPen[counterForItems2].SetActive(true);
            counterForItems2++;
        }
    }
    IEnumerator TimerStart()
    {
        // Each pass decrements, shows the value and waits a second, then starts a fresh coroutine
        // instead of looping. From 10 it shows 00:09 down to 00:00, and the next pass takes the
        // else branch, about 10 seconds in all.
        if (countdown > 0)
        {
            countdown--;
            Debug.Log("Timer");
            References.Instance.Timer_Digital.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = "00:0" + countdown;
            yield return new WaitForSeconds(1f);
            StartCoroutine(TimerStart());
        }
        else
        {
            // countdown is not reset here, so a later start goes straight to this branch.
            CheckTimer = false;
            SoundManager.Instance.StopLoopedSound();
                References.Instance.Timer_Digital.SetActive(false);
                FindObjectOfType<LevelTargets>().transform.Find("FireSmall03").gameObject.SetActive(false);
                FindObjectOfType<LevelTargets>().transform.Find("smoke").gameObject.SetActive(false);
                yield return new WaitForSeconds(0f);
                // When the timer was started from SetAllItems, counterForItems is 2 here, so this
                // enables item 2 and moves the counter to 3.
                AllItems[counterForItems].GetComponent<BoxCollider>().enabled = true;
                AllItemsGlow[counterForItems].SetActive(true);
                counterForItems++;         
        }
    }
    public void CheckFoodBowel()
    {
        // Acts only once AllItems[3] is active: it locks the pen, clears the fire and smoke, and
        // advances through SetAllItems.
        if(AllItems[3].activeSelf == true)
        {
            Debug.Log("Last Iteration");
            Pen.GetComponent<BoxCollider>().enabled = false;
            FindObjectOfType<LevelTargets>().transform.Find("FireSmall03").gameObject.SetActive(false);
            FindObjectOfType<LevelTargets>().transform.Find("smoke").gameObject.SetActive(false);
            SetAllItems();
        }
    }
    void Update()
    {
        // timerStarted latches, so setting CheckTimer starts the countdown only once.
        if(((CheckTimer) && (!timerStarted)))
        {
            StartCoroutine(TimerStart());
            timerStarted = true;
        }
        // Checked every frame; activating LastItem makes the test false on the next frame, so it
        // reacts only while both items are hidden.
        if((SecounLastitem.activeSelf == false) && (LastItem.activeSelf == false))
        {
            if (gameObject.transform.name == "plate")
            {
                // On a plate, LastItem appears only at step 3, and the plate's first three
                // children are hidden.
                if(counterForItems == 3)
                {
                    LastItem.SetActive(true);
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    gameObject.transform.GetChild(2).gameObject.SetActive(false);
                }
            }
            else
            {
                LastItem.SetActive(true);
            }          
        }
    }
}
