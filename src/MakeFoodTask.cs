/*
 * Runs a cooking step in which the pan takes water, then minced chicken, then egg. Each accepted
 * ingredient unlocks the next one's collider and glow. Once all three are in, the pan disables its
 * own collider and shows the cook object. Turning the stove on starts a fill timer on a shared
 * image, and turning it off serves the soup and sets cookedStatus from how far that timer filled.
 */
using UnityEngine;

public class MakeFoodTask : MonoBehaviour
{
    public GameObject water;
    public BoxCollider chicken;
    public BoxCollider egg;
    public GameObject cook;
    public GameObject Table;
    public GameObject flameSmoke;
    public GameObject soupBowl;
    public GameObject chickenGlow;
    public GameObject eggGlow;

    private bool show;
    
    public int cookedStatus;
    private bool isWater;
    private bool isEgg;
    private bool isChicken;

    private bool stoveOn;

    /// <summary>
    /// Each call sets the flag for its item before checking the order, so a wrong-order item still
    /// counts as added. The dialog then appears and is hidden after 2 seconds through deleteDialog.
    /// </summary>
    public void addItemsInPan(string item)
    {
        if (item == "Egg")
        {
            isEgg = true;
            if (!isWater || !isChicken)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not a good combination..!!! Add water, then minced chicken. ");
                Invoke("deleteDialog", 2);
                return;
            }
        }
        else if (item == "ChickenBowl")
        {
            // Adding chicken unlocks the egg. It is rejected when no water is in yet or when the
            // egg has already gone in.
            egg.enabled = true;
            eggGlow.SetActive(true);
            isChicken = true;
            if (!isWater || isEgg)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not a good combination..!!! Add water, then minced chicken. ");
                Invoke("deleteDialog", 2);
                return;
            }
        }
        else if (item == "WaterBottle")
        {
            // Water unlocks the chicken and advances the objective even when it arrives after
            // another item.
            chicken.enabled = true;
            chickenGlow.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            isWater = true;
            if (isEgg || isChicken)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not a good combination..!!! Add water, then minced chicken. ");
                Invoke("deleteDialog", 2);
                return;
            }
        }

        // Reached only when the current item passed its order check. With all three flags set, the
        // pan stops taking items.
        if (isWater && isChicken && isEgg)
        {
            GetComponent<BoxCollider>().enabled = false;
            cook.SetActive(true);
        }
    }

    /// <summary>
    /// Each call flips stoveOn, so calls must alternate on and off. Both timer panels follow the
    /// new state.
    /// </summary>
    public void OnStoveTurnedOnOrOff()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        stoveOn = !stoveOn;
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.timer, stoveOn);
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.foodTimer, stoveOn);
        if (stoveOn)
        {
            flameSmoke.SetActive(true);
            // The timer starts from zero, and its first tick comes one second after ignition.
            SingletonForScripts<References>.Instance.TimerImage.fillAmount = 0;
            Invoke("Timer", 1);
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GRILL);
        }
        else
        {
            flameSmoke.SetActive(false);
            SingeltonBase<SoundManager>.Instance.StopSoundLoop();
            soupBowl.SetActive(true);
            cook.SetActive(false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            Table.GetComponent<BoxCollider>().enabled = true;
            // Sets the grade from the fill at switch-off. Between 0.335 and 0.663 gives 0, 0.663
            // or more falls to the second test and gives 1, and 0.335 or less gives -1. For
            // example, a switch-off after about 30 ticks leaves roughly 0.5, so 0.
            if (SingletonForScripts<References>.Instance.TimerImage.fillAmount < 0.663f && SingletonForScripts<References>.Instance.TimerImage.fillAmount > 0.335f)
            {
                cookedStatus = 0;
            }
            else if (SingletonForScripts<References>.Instance.TimerImage.fillAmount > 0.634f)
            {
                cookedStatus = 1;
            }
            else if (SingletonForScripts<References>.Instance.TimerImage.fillAmount < 0.336f)
            {
                cookedStatus = -1;
            }
        }
    }

    /// <summary>
    /// Subtracting a negative step adds 0.01667 per call, so about 60 one-second calls fill the
    /// image from 0 to 1. The loop reschedules itself only while the image is below full and the
    /// stove stays on, and OnStoveTurnedOnOrOff reads the value it leaves.
    /// </summary>
    void Timer()
    {
        SingletonForScripts<References>.Instance.TimerImage.fillAmount -= -0.01667f;
        if (SingletonForScripts<References>.Instance.TimerImage.fillAmount < 1 && stoveOn)
        {
            Invoke("Timer", 1f);
        }
    }

    /// <summary>
    /// Hides the dialog shown by addItemsInPan. It is called through Invoke by name, so renaming it
    /// breaks those calls.
    /// </summary>
    public void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Not a good combination..!!!");
    }
}
