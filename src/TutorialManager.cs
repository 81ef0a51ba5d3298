/*
 * A singleton that toggles tutorial overlay GameObjects and a dialog box. ShowOrHide maps each
 * _tutorial value to one overlay and sets it active or inactive; the dressTap case also hides the
 * Swipe and Joystick overlays first. DialogBox shows or hides the dialog's first child and sets
 * its text. HideDialogueBox is a coroutine, so callers must start it with StartCoroutine for the
 * delayed hide to happen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialManager : SingletonForScripts<TutorialManager>
{

    public GameObject Joystick;
    public GameObject UseButton;
    public GameObject PickUp;
    public GameObject Open;
    public GameObject Swipe;
    public GameObject dressTap;
    public GameObject Insects;
    public GameObject GuitarTut;
    public GameObject Timer;
    public GameObject FoodTimerTutorial;
    public GameObject SnowmanOk;
    public GameObject SnowmanScale;
    public GameObject DuckTutorial;
    public GameObject ThrowBallTutorial;
    public GameObject ToggleWalkRunTutorial;



    /// <summary>
    /// Only this object's first child is switched on and off; Dialog itself stays in whatever state
    /// it is in.
    /// </summary>
    public GameObject Dialog;
    public Text Dialog_Text;

    public void ShowOrHide(_tutorial type, bool Value)
    {



        // A _tutorial value without a case leaves every overlay unchanged.
        switch (type)
        {
            case _tutorial.Joystick:
                Joystick.SetActive(Value);

                break;

            case _tutorial.UseButton:
                UseButton.SetActive(Value);

                break;

            case _tutorial.PickUp:
                PickUp.SetActive(Value);

                break;
            case _tutorial.Open:
                Open.SetActive(Value);

                break;
            case _tutorial.swipe:
                Swipe.SetActive(Value);

                break;
            case _tutorial.dressTap:
                // Swipe and Joystick are hidden whether Value is true or false, so hiding dressTap
                // also clears them.
                if(Swipe.activeInHierarchy)
                {
                    Swipe.SetActive(false);
                }
                if(Joystick.activeInHierarchy)
                {
                    Joystick.SetActive(false);
                }
                dressTap.SetActive(Value);
                
                break;
            case _tutorial.insects:
                Insects.SetActive(Value);

                break;
            case _tutorial.guitarTut:
                GuitarTut.SetActive(Value);

                break;
            case _tutorial.timer:
                Timer.SetActive(Value);

                break;
            case _tutorial.foodTimer:
                FoodTimerTutorial.SetActive(Value);

                break;
            case _tutorial.snowmanOk:
                SnowmanOk.SetActive(Value);

                break;
            case _tutorial.snomanScale:
                SnowmanScale.SetActive(Value);

                break;
            case _tutorial.duckTutorial:
                DuckTutorial.SetActive(Value);

                break;
            case _tutorial.throwBallTutorial:
                ThrowBallTutorial.SetActive(Value);

                break;
            case _tutorial.toggleWalkRunTutorial:
                ToggleWalkRunTutorial.SetActive(Value);

                break;

        }
    }


    public void DialogBox(bool value, string text)
    {   
        // Only the first child is toggled; the Dialog object itself is left as it is.
        Dialog.transform.GetChild(0).gameObject.SetActive(value);

        // The text is written on every call, including when the box is being hidden.
        Dialog_Text.text = text;


    }
    void HideDialogBox()
    {
        // Hides the box immediately, with no delay.
        Dialog.transform.GetChild(0).gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the dialog's first child after the delay, as HideDialogBox does.
    /// </summary>
    public IEnumerator HideDialogueBox(float time)
    {
        // WaitForSeconds uses scaled time, so with timeScale at 0 the hide waits until time
        // resumes.
        yield return new WaitForSeconds(time);
        Dialog.transform.GetChild(0).gameObject.SetActive(false);
    }
}
