/*
 * Places a carried item at its DropPosition when the player drops it, then hands control to
 * whichever task script the current scene holds. Drop re-parents and poses the item, clears its
 * tag and the Arrow marker, then walks a long if/else chain where the first matching branch
 * decides what happens next. The scene-wide FindObjectOfType checks run in a fixed order, so a
 * scene holding an earlier-listed task script wins even for an item named for a later branch.
 * Branches that return leave completion to that task script. Every branch that falls through marks
 * the player busy and calls EndTask two seconds later, which frees the player and reports to
 * QuestSystem.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DropTask : MonoBehaviour
{
    /// <summary>
    /// Picks a local origin under DropPosition instead of copying its world position; read only
    /// when onPlaceDrop is false.
    /// </summary>
    public bool dropaschild;
    /// <summary>
    /// Takes priority over dropaschild: the item keeps its own x and z and only takes
    /// DropPosition's height.
    /// </summary>
    public bool onPlaceDrop;
    /// <summary>
    /// Makes Drop run once per component; nothing resets it, so later Drop calls do nothing.
    /// </summary>
    bool isDroped;
    public Transform DropPosition;

    void Start()
    {
        isDroped = false;
    }

    /// <summary>
    /// Needs DropPosition assigned; some branches also read DropPosition.parent or its first child,
    /// so those must exist in scenes that reach them.
    /// </summary>
    public void Drop()
    {
        if (!isDroped)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            // Both SetParent calls keep the world position, so the item leaves its carrier and
            // becomes a child of DropPosition without moving until the pose lines below.
            transform.SetParent(null);
            transform.SetParent(DropPosition);

            if(onPlaceDrop)
            {
                // Example: an item at (3, 1.2, 5) dropped on a DropPosition at height 0.4 ends at
                // (3, 0.4, 5).
                transform.position = new Vector3(transform.position.x, DropPosition.position.y, transform.position.z);
            }
            else
            {
                if (dropaschild)
                {
                    transform.localPosition = Vector3.zero;
                }
                else
                {
                    transform.position = DropPosition.position;
                }
            }

            // Rotation is zeroed relative to DropPosition for every branch; branches below that
            // need another orientation overwrite it.
            transform.localEulerAngles = Vector3.zero;
            isDroped = true;
            // Clearing the tag takes the item out of tag-based lookups; the cake branch does the
            // reverse by tagging Candles as PickupItem.
            gameObject.transform.tag = "Untagged";
            if (GameObject.Find("Arrow"))
            {
                Destroy(GameObject.Find("Arrow"));
            }

            // Reads the item InteractionManager still holds as ToPickUp, not this object; a name
            // containing "Flattyre" gets a fixed local pose instead of the generic one above.
            if(FindObjectOfType<InteractionManager>().ToPickUp.name.Contains("Flattyre"))
            {
                FindObjectOfType<InteractionManager>().ToPickUp.transform.localPosition = new Vector3(-1.469f, 0, -0.325f);
                FindObjectOfType<InteractionManager>().ToPickUp.transform.localEulerAngles = new Vector3(0, 0, 90);
            }

            // From here the first matching branch wins; the NeighborShift and Snow branches fall
            // through to the two-second EndTask at the bottom.
            if (FindObjectOfType<Level13_NeighborShift>())
            {
                FindObjectOfType<Level13_NeighborShift>().BoxDropped();
            }
            else if (DropPosition.name.Contains("Snow"))
            {
                // Hides DropPosition's first child, teleports the Player to PlantingPos with its
                // local rotation and points the SmoothFollow camera at PlantingCam.
                DropPosition.GetChild(0).gameObject.SetActive(false);

                var dadPos = GameObject.Find("PlantingPos").transform;
                GameObject.FindWithTag("Player").transform.position = dadPos.position;
                GameObject.FindWithTag("Player").transform.localEulerAngles = dadPos.localEulerAngles;
                FindObjectOfType<SmoothFollow>().target = GameObject.Find("PlantingCam").transform;
            }
            else if (gameObject.name == "Seeds")
            {
                // Seeds are flattened and the player locked; without a Level4_Seeds in the scene
                // the branch falls through and the bottom EndTask frees the player.
                transform.localScale = new Vector3(7, 5, 0.01f);
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                // The seeds on the area start the planting walk, which ends the task itself.
                if (FindObjectOfType<Level4_Seeds>())
                {
                    FindObjectOfType<Level4_Seeds>().PlantSeeds();
                    return;
                }
            }
            else
            {
                // A tyre returns early only when Level6_FixCar is present; otherwise it goes on
                // through the scene checks below.
                if (gameObject.name.Contains("tyre"))
                {
                    if (FindObjectOfType<Level6_FixCar>())
                        return;
                }

                if (FindObjectOfType<BBQTask>())
                {
                    // The item copies DropPosition's full pose, HaveMeat is set, the tc collider
                    // is enabled and the Use button appears; FindPetFood gets the same treatment
                    // further down.
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = DropPosition.localEulerAngles;
                    FindObjectOfType<BBQTask>().HaveMeat = true;
                    FindObjectOfType<BBQTask>().tc.enabled = true;
                    FindObjectOfType<BBQTask>().ShowUseButton();
                    // The grill's Use ends the task (BBQTask.EndTask).
                    return;
                }
                else if (gameObject.name == "PaintBucketGreen")
                {
                    // The drop spot's collider is turned off and, if present, PaintBrushBehavior
                    // starts; the branch then falls through to the delayed EndTask.
                    DropPosition.GetComponent<BoxCollider>().enabled = false;
                    if (FindObjectOfType<PaintBrushBehavior>())
                    {
                        FindObjectOfType<PaintBrushBehavior>().StartBehavior();
                    }
                }
                else if (FindObjectOfType<FindPetFood>())
                {
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = DropPosition.localEulerAngles;
                    FindObjectOfType<FindPetFood>().HaveMeat = true;
                    FindObjectOfType<FindPetFood>().tc.enabled = true;
                    FindObjectOfType<FindPetFood>().ShowUseButton();
                    return;
                }
                else if (FindObjectOfType<WashTask>())
                {
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = DropPosition.localEulerAngles;
                    FindObjectOfType<WashTask>().hasCloths = true;
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    // The clothes object is destroyed two seconds later, after the Use button has
                    // been shown.
                    Destroy(gameObject, 2);
                    // WashTask completes the task when the machine is used.
                    return;
                }
                else if (FindObjectOfType<DropPlantTask>())
                {
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = Vector3.zero;
                    FindObjectOfType<DropPlantTask>().Droped();
                    return;
                }
                else if (DropPosition.parent.GetComponent<CookingTask>())
                {
                    transform.position = DropPosition.position;
                    transform.localEulerAngles = Vector3.zero;
                    DropPosition.parent.GetComponent<CookingTask>().PanPlaced();
                    // The stove's Use ends the task (CookingTask.CompleteTask).
                    return;
                }
                else if (FindObjectOfType<SocksTask>())
                {
                    // The socks drop shows a thank-you dialog and then ends through the bottom
                    // EndTask.
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks Honey!");
                }
                else if (FindObjectOfType<DustbinTask>())
                {
                    // Each paper ball adds one to DustbinTask's count and is destroyed at once;
                    // DustbinTask ends the task at the sixth.
                    FindObjectOfType<DustbinTask>().throwPaperBall();
                    Destroy(gameObject);
                    return;
                }
                else if (DropPosition.GetComponent<ChipsPlace>() && !DropPosition.GetComponent<ChipsPlace>().check)
                {
                    DropPosition.GetComponent<ChipsPlace>().PlaceChips();
                    return;
                }
                else if (DropPosition.GetComponent<BagBookBallDrop>())
                {
                    // The book_Racks item gets a fixed offset under DropPosition before the drop
                    // spot records it.
                    if (gameObject.name.Equals("book_Racks"))
                    {
                        transform.localPosition = new Vector3(0.4f, -0.185f, 0);
                        transform.localRotation = Quaternion.identity;
                    }
                    DropPosition.GetComponent<BagBookBallDrop>().PlaceObject();
                    return;
                }
                else if (DropPosition.GetComponent<PillowDrop>())
                {
                    DropPosition.GetComponent<PillowDrop>().PlacePillow();
                    return;
                }
                else if (DropPosition.GetComponent<MakeTableTask>())
                {
                    DropPosition.GetComponent<MakeTableTask>().PlaceSpoonFork();
                    // The table ends the task once every spot is laid.
                    return;
                }
                else if (FindObjectOfType<Level12aManager>())
                {
                    // Marks the book hidden and enables Mom's BoxCollider, then falls through to
                    // the delayed EndTask.
                    FindObjectOfType<Level12aManager>().bookHidden = true;
                    FindObjectOfType<Level12aManager>().Mom.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                else if (DropPosition.GetComponent<ServeDesert>())
                {
                    DropPosition.GetComponent<ServeDesert>().DesertServed();
                    // The served dish ends the task (ServeDesert.EndTaskWon/Lost).
                    return;
                }
                else if (FindObjectOfType<BabyBehavior>() && gameObject.name != "Baby")
                {
                    // A non-Baby item starts BabyBehavior and disables this DropTask. The later
                    // Baby drop takes the next branch, which poses the baby and falls through to
                    // EndTask.
                    FindObjectOfType<BabyBehavior>().StartBehavior();
                    gameObject.GetComponent<DropTask>().enabled = false;
                    // The task goes on with the baby; its own drop completes it.
                    return;
                }
                else if (FindObjectOfType<BabyBehavior>() && gameObject.name == "Baby")
                {
                    transform.localPosition = new Vector3(0.192f, -0.37f, 0);
                    transform.localEulerAngles = new Vector3(0, 270, 0);
                }
                else if (gameObject.name == "TeddySitting")
                {
                    // TeddySitting gets a fixed seated pose relative to DropPosition and falls
                    // through to EndTask.
                    transform.localPosition = new Vector3(-0.02300309f, 0.02399105f, 0.09499984f);
                    transform.localEulerAngles = new Vector3(64.79866f, 291.8709f, 118.6323f);
                }
                else if (FindObjectOfType<StainTask>())
                {
                    FindObjectOfType<StainTask>().Wash();
                    Destroy(gameObject, 2);
                    // StainTask completes the task when the machine is started.
                    return;
                }
                else if (FindObjectOfType<MakeFoodTask>())
                {
                    // The item's name is passed to MakeFoodTask as the ingredient key before the
                    // object is destroyed.
                    FindObjectOfType<MakeFoodTask>().addItemsInPan(gameObject.name);
                    Destroy(gameObject);
                    // The item is gone, so no EndTask of its own would free the player.
                    return;
                }
                else if (FindObjectOfType<MakeCake>())
                {
                    // In the cake level the item name picks the step: Deeppan_Bowl starts the
                    // oven, bottles add layers, the cake plate opens the candle stage, Candles
                    // light the cake and anything else goes into the pan.
                    if (gameObject.name.Contains("Deeppan_Bowl"))
                    {
                        FindObjectOfType<MakeCake>().OnOven();
                    }
                    else if (gameObject.name.Contains("bottle"))
                    {
                        FindObjectOfType<decorate_cake>().placeLayers(gameObject.name);
                    }
                    else if (gameObject.name == "cake_plate_Bowl")
                    {
                        gameObject.transform.localPosition = new Vector3(0, 0, 0);

                        GameObject.Find("table_decor_cake").GetComponent<BoxCollider>().enabled = false;
                        GameObject.Find("table_decor_cake").GetComponent<BoxCollider>().enabled = true;
                        
                        GameObject.Find("table_decor_cake").transform.GetChild(0).gameObject.SetActive(true);
                        
                        // Tagging Candles as PickupItem and showing its first child and the
                        // candles_pos marker opens the candle step; the plate itself is kept, not
                        // destroyed.
                        GameObject.Find("Candles").tag = "PickupItem";
                        GameObject.Find("Candles").transform.GetChild(0).gameObject.SetActive(true);
                        GameObject.Find("candles_pos").transform.GetChild(0).gameObject.SetActive(true);

                        return;
                    }
                    else
                    {
                        if (gameObject.name.Contains("Candles"))
                        {
                            // The candles_pos marker shown at the plate step is hidden again once
                            // the candles arrive.
                            GameObject.Find("candles_pos").transform.GetChild(0).gameObject.SetActive(false);
                            FindObjectOfType<decorate_cake>().lightCandles();
                        }
                        else
                        {
                            FindObjectOfType<MakeCake>().addItemsInPan(gameObject.name);
                        }
                    }
                    Destroy(gameObject);
                    // The item is gone, so no EndTask of its own would free the player.
                    return;
                }
                else if (FindObjectOfType<Level11bManager>())
                {
                    FindObjectOfType<Level11bManager>().OnGiftDropped();
                    // The manager ends the task itself after the fifth gift.
                    return;
                }
                else if (FindObjectOfType<Level13Manager>())
                {
                    FindObjectOfType<Level13Manager>().OnItemDropped(gameObject.name);
                    // The manager ends the task itself once the bird is at the feeder.
                    return;
                }
                else if (FindObjectOfType<Level4_Watering>())
                {
                    // The can on the area starts the watering walk, which ends the task itself.
                    FindObjectOfType<Level4_Watering>().WateringCan();
                    return;
                }
                else if (FindObjectOfType<FixPipe>())
                {
                    FindObjectOfType<FixPipe>().OnFixedPipeUsed(gameObject.name);
                    Destroy(gameObject);
                    return;
                }
                else if (FindObjectOfType<Level9Manager>())
                {
                    // Level9Manager is told which gift arrived, and the drop still falls through
                    // to the delayed EndTask.
                    FindObjectOfType<Level9Manager>().OnGiftDropped(gameObject.name);
                }
                else if (gameObject.name.Contains("Deco"))
                {
                    // Any item whose name contains "Deco" switches off its own glow in
                    // DropPlaceTargets, looked up by that name.
                    GameObject.Find("Positions").GetComponent<DropPlaceTargets>().ActivateGlow(gameObject.name, false);
                    // Each decoration gets a fixed local pose and enables the next one's
                    // BoxCollider, so they can only be placed in order from Deco1 to Deco6; Deco3
                    // and Deco5 also advance the objective.
                    if (gameObject.name == "Deco1")
                    {
                        transform.localPosition = new Vector3(-0.6f, 0.65f, -0.35f);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);
                        GameObject.Find("Deco2").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco2")
                    {
                        transform.localPosition = new Vector3(0.05f, 0.6f, 0);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);
                        GameObject.Find("Deco3").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco3")
                    {
                        transform.localPosition = new Vector3(-0.45f, 1f, -0.3f);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);
                        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                        GameObject.Find("Deco4").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco4")
                    {
                        transform.localPosition = new Vector3(0.5f, -0.5f, 0.25f);
                        transform.localEulerAngles = new Vector3(0, 0, 0);
                        GameObject.Find("Deco5").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco5")
                    {
                        transform.localPosition = new Vector3(0.2f, -0.5f, 0.3f);
                        transform.localEulerAngles = new Vector3(0, 90, 0);
                        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
                        GameObject.Find("Deco6").GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (gameObject.name == "Deco6")
                    {
                        transform.localPosition = new Vector3(-0.45f, 0.6f, -0.3f);
                        transform.localEulerAngles = new Vector3(-90, 0, 0);
                        // Deco6 locks the player, who is freed by the EndTask that follows.
                        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    }
                    // Only the last decoration ends the task.
                    if (gameObject.name != "Deco6") return;
                }
            }

            // Reached only by branches that did not return; unlike the default path, the bowl ends
            // the task at once with no delay.
            if (gameObject.name == "SoupBowl")
            {
                // BabyPlace waits hidden in the task's prefab, where GameObject.Find cannot see it.
                FindObjectOfType<LevelTargets>().transform.Find("BabyPlace").gameObject.SetActive(true);
                this.GetComponent<BoxCollider>().enabled = false;
                EndTask();
                return;
            }

            // Default end: the player stays locked for two seconds, then EndTask frees them and
            // completes the quest step.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            Invoke(nameof(EndTask), 2);
        }
    }

    /// <summary>
    /// Waits five seconds, then shows the "smoke" child under LevelTargets; transform.Find is used
    /// because GameObject.Find does not return inactive objects.
    /// </summary>
    IEnumerator StartSmoke()
    {
        yield return new WaitForSeconds(5);
        FindObjectOfType<LevelTargets>().transform.Find("smoke").gameObject.SetActive(true);
    }

    /// <summary>
    /// Shared finish for every delayed or immediate end in Drop: clears isBusy and tells
    /// QuestSystem the task is complete.
    /// </summary>
    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
