/*
 * Tracks which nearby object the player can pick up, use, open or talk to, from trigger enter and
 * exit events on the player's collider, and shows or hides the matching buttons through
 * References. The enter checks run one after another without else, so one collider can match
 * several blocks, and later blocks read the ToPickUp or ToUse that earlier ones set. Exit mostly
 * clears those targets, except while isBussyinPicking is set. PlayerController reads ToUse each
 * frame to slow turning when the target has an active LawnMowerTask.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteractionManager : MonoBehaviour
{
    /// <summary>
    /// ToHelp and ToTalk are set together from the same NPC; ToHit is only ever cleared, on NPC
    /// exit.
    /// </summary>
    public GameObject ToHelp { get; set; }
    public GameObject ToTalk { get; set; }
    public GameObject ToHit { get; set; }

    /// <summary>
    /// While true, OnTriggerExit stops after its run-button and snow checks, so targets and buttons
    /// survive walking out of triggers.
    /// </summary>
    public bool isBussyinPicking;
    public bool Using;
    public bool Picking;
    public bool Opening;
    public bool talking;
    public GameObject ToUse;
    public GameObject ToPickUp;
    public GameObject ToOpen;
    public GameObject ToInteract;
    public GameObject SnowballPointer;
    public GameObject TrashBag;
    public GameObject TrashStick;

    private void Start()
    {
    }

    /// <summary>
    /// Runs every physics step inside the run-button zone, keeping the button hidden; OnTriggerExit
    /// shows it again.
    /// </summary>
    void OnTriggerStay(Collider c)
    {
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            SingletonForScripts<References>.Instance.runButton.SetActive(false);
        }
    }

    /// <summary>
    /// Each check below tests the tag or name of the entered collider, and a later match can
    /// overwrite ToPickUp or ToUse set by an earlier one.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        // The pickup button shows for both tags, but only PickableItem sets ToPickUp; a
        // DropPickableItem is never made the target here.
        if (c.gameObject.CompareTag("PickableItem") || c.gameObject.CompareTag("DropPickableItem"))
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            if (c.gameObject.CompareTag("PickableItem"))
            {
                // The two bowls count as pickable only while parented under an object tagged
                // CakeMake; once under RightHandPos, the button just shown is hidden again and the
                // cake plate's glow child is switched off. A bowl with any other parent shows the
                // button without becoming ToPickUp.
                if (c.gameObject.transform.name == "Deeppan_Bowl" || c.gameObject.transform.name == "cake_plate_Bowl")
                {
                    if (c.gameObject.transform.parent.transform.tag == "CakeMake")
                    {
                        Debug.Log("Ontrigger Condition Pickable");
                        ShowPickUpTutorial();
                        ToPickUp = c.gameObject;
                    }
                    else if (c.gameObject.transform.parent.transform.name == "RightHandPos")
                    {
                        Debug.Log("Deeppan_Bowl Parent :" + c.gameObject.transform.parent);
                        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
                        if (c.gameObject.transform.name == "cake_plate_Bowl")
                        {
                            c.gameObject.transform.Find("glow").gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    Debug.Log("Ontrigger Condition Pickable");
                    ShowPickUpTutorial();
                    ToPickUp = c.gameObject;
                }
            }
        }

        // IK targets always become ToPickUp so the same button serves picking and dropping; only
        // IkPick shows the tutorial.
        if (c.gameObject.CompareTag("IkPick") || c.gameObject.CompareTag("IkDrop"))
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
            if (c.gameObject.CompareTag("IkPick"))
            {
                ShowPickUpTutorial();
            }
        }

        // The SwitchCam trigger disables itself so the bus stop arrival fires once; this needs a
        // Level18Manager in the scene.
        if (c.gameObject.name.Contains("SwitchCam"))
        {
            c.gameObject.SetActive(false);            
            GameObject.FindObjectOfType<Level18Manager>().ReachedAtBusStop();
        }

        // Entering the zone forces walking, resets the sprite to the run icon and hides the
        // button, which matches the state ToggleRun would show for walking.
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isRun = false;
            SingletonForScripts<References>.Instance.runButton.GetComponent<Image>().sprite = SingletonForScripts<References>.Instance.runSprite;
            SingletonForScripts<References>.Instance.runButton.SetActive(false);
        }

        // Runs only with an empty hand. The water can is skipped while ToUse is set, so the use
        // target near it keeps priority over picking it up.
        if (c.gameObject.CompareTag("PickupItem") && !this.GetComponent<HandPosition>().Grabed)
        {
            if (c.gameObject.name.Equals("Env_WaterCan") && ToUse!=null)
            {
                return;
            }
            ShowPickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }

        // Also matches while a basket is held, even though Grabed may be true, so items can be
        // collected into the basket.
        if (c.gameObject.CompareTag("PickupItem") && GetComponent<HandPosition>().basketInHand)
        {
            ShowPickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }

        if (c.gameObject.CompareTag("wrongItem") && !this.GetComponent<HandPosition>().Grabed)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            ToPickUp = c.gameObject;
        }

        // The door opens on contact with no button press; OnTriggerExit clears ToOpen again.
        if (c.gameObject.CompareTag("OpenItem"))
        {
            ToOpen = c.gameObject;
            FindObjectOfType<InteractionManager>().ToOpen.GetComponent<OpenBehaviour>().OpenDoor();
           
        }

        // talking and both targets are cleared together on NPC exit.
        if (c.gameObject.CompareTag("NPC"))
        {
            talking = true;
            ToTalk = ToHelp = c.gameObject;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.TalkButton, true);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.HelpButton, true);
        }

        // The car button is a separate References object rather than a ButtonType, and exit clears
        // ToUse for it.
        if (c.gameObject.CompareTag("UseCarEnter"))
        {
            SingletonForScripts<References>.Instance.CarEnterButton.SetActive(true);
            ToUse = c.gameObject;
        }

        // This block handles UseItem with empty hands; the next block handles it while something
        // is held.
        if (c.gameObject.CompareTag("UseItem")&&ToPickUp==null)
        {
            // The piano stays unusable until AngryYoungMan sets askedGrandpa on its PlaySequence.
            if(c.gameObject.name=="Piano" && c.gameObject.GetComponent<PlaySequence>() && !c.gameObject.GetComponent<PlaySequence>().askedGrandpa)
            {
                return;
            }

            // For cooking points the parent object is the use target, and the return skips every
            // later check for this collider.
            if (c.gameObject.name.Contains("Cook"))
            {
                ShowUseTutorial();
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject.transform.parent.gameObject;
                return;
            }
            else
            {
                ShowUseTutorial();
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject;
            }
        }

        // With something held, the held item's name picks the use target: Sponge, fireextinguisher
        // or Meat use the collider, Deeppan uses its parent, and a TV with TvTask is skipped. The
        // DropMeat and Snow checks below still run with empty hands.
        if (c.gameObject.CompareTag("UseItem"))
        {
            if (ToPickUp != null)
            {
                if (ToPickUp.name.Contains("Sponge") || ToPickUp.name.Contains("fireextinguisher") || ToPickUp.name.Contains("Meat"))
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject;
                }
                else if (ToPickUp.name.Contains("Deeppan"))
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject.transform.parent.gameObject;
                }
                else
                {
                    if (c.gameObject.name.Equals("TV") && c.GetComponent<TvTask>())
                    {
                        return;
                    }
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                    ToUse = c.gameObject;
                }

                // Near snow the follow camera drops to height 1.5; leaving a Snow collider
                // restores 0.6.
                if (ToUse.name.Contains("Snow"))
                {
                    FindObjectOfType<SmoothFollow>().height = 1.5f;
                }
            }

            // A meat drop point keeps the use button hidden until the grill's FindPetFood reports
            // a plate; this looks up an object named Grill.
            if (c.gameObject.GetComponent<DropMeat>() && !GameObject.Find("Grill").GetComponent<FindPetFood>().hasPlate)
            {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            }

           
            // Snow colliders always target their parent, overriding any target chosen above.
            if (c.gameObject.name.Contains("Snow"))
            {
             
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
                ToUse = c.gameObject.transform.parent.gameObject;
            }
        }

        // Spray points are matched both by tag and by the name "sprayPoint". Contains is
        // case-sensitive, so these are two separate checks. Either way the use target is the
        // IxnofenController object, not the point itself.
        if (c.gameObject.CompareTag("SprayPoint") && GetComponent<InteractionManager>().ToPickUp)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            ToUse = FindObjectOfType<IxnofenController>().gameObject;
        }

        if (c.gameObject.name.Contains("sprayPoint") && GetComponent<InteractionManager>().ToPickUp)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            ToUse = FindObjectOfType<IxnofenController>().gameObject;
        }

        // While holding something, a drop place shows the pickup button as the drop action.
        if (c.gameObject.CompareTag("dropPlace") && ToPickUp != null)
        {
            // The water can may be dropped only at Env_WaterCan_Drop; every other drop place hides
            // the button and ends the checks.
            if (ToPickUp.name.Equals("Env_WaterCan") && !c.gameObject.name.Equals("Env_WaterCan_Drop"))
            {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
                return;
            }
            else
            {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
            }

            // Racks and Table items cannot be dropped on each other's places: Racks held at a
            // Table place, or a Table item at a Racks place, hides the button again.
            if (c.gameObject.name.Contains("Racks"))
            {
                if (ToPickUp.name.Contains("Table") )
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
                }
            }
            else if (c.gameObject.name.Contains("Table"))
            {
                if (ToPickUp.name.Contains("Racks") )
                {
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
                }
            }
            else if (c.gameObject.name.Contains("DropPosition"))
            {
                // Reaching a DropPosition clears the Climb flag and sets motion to 0 on the
                // player's animator.
                GetComponent<Animator>().SetBool("Climb", false);
                GetComponent<Animator>().SetFloat("motion", 0);
            }
            else if (FindObjectOfType<NeighbourTasks>())
            {
                // In a scene with NeighbourTasks, the drop place itself replaces the held item as
                // ToPickUp.
                ToPickUp = c.gameObject;
            }
        }
    }

    /// <summary>
    /// The run-button and snow checks come first so they still apply while isBussyinPicking cuts
    /// off the rest.
    /// </summary>
    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.name.Contains("RunButtonTrigger"))
        {
            SingletonForScripts<References>.Instance.runButton.SetActive(true);
        }

        if (c && c.name.Contains("Snow"))
        {
            FindObjectOfType<SmoothFollow>().height = 0.6f;
        }

        if(isBussyinPicking)
        {
            return;
        }

        // Pickup targets are cleared only with an empty hand or a basket held, so walking away
        // while carrying an item keeps ToPickUp on it.
        if (c.gameObject.CompareTag("wrongItem") && !this.GetComponent<HandPosition>().Grabed)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;
        }

        if (c.gameObject.CompareTag("UseCarEnter"))
        {
            SingletonForScripts<References>.Instance.CarEnterButton.SetActive(false);
            ToUse = null;
        }

        if (c.gameObject.CompareTag("PickupItem") && GetComponent<HandPosition>().basketInHand)
        {
            HidePickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;
        }

        if (c.gameObject.CompareTag("PickupItem") && !this.GetComponent<HandPosition>().Grabed)
        {
            HidePickUpTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            Picking = false;
            ToPickUp = null;
        }

        // As on entry, DropPickableItem only hides the button and tutorial; ToPickUp is cleared
        // for PickableItem alone.
        if (c.gameObject.CompareTag("PickableItem") || c.gameObject.CompareTag("DropPickableItem"))
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            HidePickUpTutorial();
            if (c.gameObject.CompareTag("PickableItem"))
            {
                Picking = false;
                ToPickUp = null;
            }
        }

        if (c.gameObject.CompareTag("IkPick") || c.gameObject.CompareTag("IkDrop"))
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
            HidePickUpTutorial();
            if (c.gameObject.CompareTag("IkPick"))
            {
                Picking = false;
                ToPickUp = null;
            }
        }

        // Leaving a spray point hides the use button and points ToUse at the object named Spray
        // instead of clearing it.
        if (c.gameObject.CompareTag("SprayPoint"))
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            ToUse = GameObject.Find("Spray");
        }


        if (c.gameObject.CompareTag("OpenItem"))
        {
            HideOpenTutorial();
            Opening = false;
            ToOpen = null;
          
        }

        if (c.gameObject.CompareTag("UseItem"))
        {
            HideUseTutorial();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            Using = false;
            ToUse = null;
        }

        // Leaving a drop place hides the button but keeps the held item as ToPickUp.
        if (c.gameObject.CompareTag("dropPlace") && ToPickUp != null)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        }

        if (c.gameObject.CompareTag("NPC"))
        {
            talking = false;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.TalkButton, false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.HelpButton, false);
            ToTalk = null;
            ToHelp = null;
            ToHit = null;
        }
    }

    /// <summary>
    /// Every tutorial helper below acts only in levels 0 and 1; in other levels showing and hiding
    /// do nothing.
    /// </summary>
    void ShowPickUpTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.PickUp, true);
        }
    }

    public void HidePickUpTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.PickUp, false);
        }
    }

    void ShowOpenTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Open, true);
        }
    }

    void HideOpenTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.Open, false);
        }
    }

    void ShowUseTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, true);
        }
    }

    void HideUseTutorial()
    {
        if (Constants.selectedLevel == 0 || Constants.selectedLevel == 1)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }
    }



    public void StartMusic()
    {
    }

    /// <summary>
    /// Returns control to PlayerController and ends piano play on whichever of the two piano
    /// components is found; both types are checked separately.
    /// </summary>
    public void StopMusic()
    {
        GetComponent<PlayerController>().isBusy = false;
        if (FindObjectOfType<PianoTask>())
        {
            FindObjectOfType<PianoTask>().EndPianoPlay();
        }
        if (FindObjectOfType<PlayPiano>())
        {
            FindObjectOfType<PlayPiano>().EndPianoPlay();
        }
    }

    /// <summary>
    /// Destroys the current use, pickup and open targets and resets hand and UI state. The fields
    /// are not set to null, but after the end-of-frame destruction Unity's overloaded null checks
    /// treat them as null.
    /// </summary>
    public void DestroyOnNewTask()
    {
        GetComponent<HandPosition>().Grabed = false;
        if (ToUse != null)
        {
            Destroy(ToUse);
        }
        if (ToPickUp != null)
        {
            Destroy(ToPickUp);
        }
        if (ToOpen != null)
        {
            Destroy(ToOpen);
        }

        GetComponent<Animator>().ResetTrigger("normal");
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        HideOpenTutorial();
        HidePickUpTutorial();
        HideUseTutorial();
    }


}
