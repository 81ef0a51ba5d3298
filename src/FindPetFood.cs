/*
 * Runs a grill step. DropTask sets HaveMeat when meat is dropped and shows the Use button. BBQ
 * then consumes the meat, plays the cooking scene and, three seconds later, initPart2 frees the
 * player and reveals the BBQ plate for the next stage. Without meat, BBQ shows a hint instead.
 */
using UnityEngine;

public class FindPetFood : MonoBehaviour
{
    public bool HaveMeat;
    public bool dobbq;
    public Transform finalposition;
    public GameObject smoke;
    public Collider tc;
    bool show;

    [Header("Drop Targets Glow")]
    public GameObject[] glows;
    /// <summary>
    /// -1 until initPart2 runs, then 0.
    /// </summary>
    public int meatDropped = -1;
    public GameObject dropGlow, BBQPlate, meat;
    public bool hasPlate;

    public void BBQ()
    {
        // The meat's parent is hidden and the Use button removed on every call, even when the hint
        // path is taken.
        meat.transform.parent.gameObject.SetActive(false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        // dobbq makes the cooking scene run once; the object is also untagged afterwards.
        if (!dobbq && HaveMeat)
        {
            if (UserPrefs.isSound)
                GetComponent<AudioSource>().Play();

            smoke.SetActive(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = finalposition.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            dobbq = true;

            Invoke(nameof(initPart2), 3f);
            gameObject.tag = "Untagged";
        }
        else
        {
            // show keeps the hint from being reopened until HideShow clears it three seconds
            // later.
            if (!show)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place meat on bbq grill");
                show = true;
                Invoke("HideShow", 3);
            }
        }
    }

    void initPart2()
    {
        meatDropped = 0;
        // Disabling the grill's collider and freeing the player hands the player over to the BBQ
        // plate stage.
        GetComponent<BoxCollider>().enabled = false;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        BBQPlate.SetActive(true);

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
    }

    public void ShowUseButton()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
    }

    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "place meat on bbq grill");
    }

    public void EnableDropPos() {
        for (int i = 0; i < glows.Length; i++)
        {
            glows[i].SetActive(true);
        }
    }

}
