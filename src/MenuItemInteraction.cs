/*
 * Turns UI button presses into gameplay actions. OnButtonPress maps a command string to player
 * animations, sounds or level-manager calls, and the use commands run UseButton. UseButton
 * inspects InteractionManager's ToUse object by name and by its components to pick the task to
 * start. ItManager is looked up only when QuestSystem raises onInitializeDone, so the open and use
 * commands need that event to have fired while this component was enabled. Several branches lock
 * the player through PlayerController.isBusy and rely on later Invoke callbacks such as
 * ShowNextTarget to release it.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuItemInteraction : MonoBehaviour
{
    public GameObject PianoUi;

    /// <summary>
    /// Set in OnStart rather than Start, so it stays null until the quest system's initialization
    /// event arrives.
    /// </summary>
    private InteractionManager ItManager;


    /// <summary>
    /// Holds the result of the last rattle search; it decides which of Babyfound or Notfound is
    /// shown and then hidden.
    /// </summary>
    private bool BabyFound;
    public GameObject Babyfound, Notfound;

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
        // calling OnStart on a disabled or destroyed component.
        QuestSystem.onInitializeDone += OnStart;
    }

    private void OnDisable()
    {
        QuestSystem.onInitializeDone -= OnStart;
    }

    void OnStart()
    {
        ItManager = FindObjectOfType<InteractionManager>();
    }


    /// <summary>
    /// _type is the string wired to each button's click event; a string that matches no case does
    /// nothing. Several cases read EventSystem.current.currentSelectedGameObject, so they expect to
    /// be called from a UI click that leaves the pressed button selected.
    /// </summary>
    public void OnButtonPress(string _type)
    {
        switch (_type)
        {
            case "open":
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("open");
                // Deactivates the button that was just pressed, which is the EventSystem's
                // selected object.
                EventSystem.current.currentSelectedGameObject.SetActive(false);
                // ToOpen must carry an OpenBehaviour component, or GetComponent returns null and
                // the call throws.
                ItManager.ToOpen.GetComponent<OpenBehaviour>().OpenDoor();
                break;
            // UseCar and use both run UseButton; the action taken depends only on ItManager.ToUse.
            case "UseCar":
                UseButton();
                break;
            case "use":
                UseButton();
                break;
            case "pickup":
                FindObjectOfType<InteractionManager>().HidePickUpTutorial();
                EventSystem.current.currentSelectedGameObject.SetActive(false);
                GameObject.FindWithTag("Player").GetComponent<HandPosition>().PickAnimate();
                break;
            case "help":
                TalkingBehaviour helpTalk = GameObject.FindWithTag("Player").GetComponent<TalkingBehaviour>();
                EventSystem.current.currentSelectedGameObject.SetActive(false);
                helpTalk.Set_CurrentTalkType("help");
                helpTalk.Talk_To_NPC();
                break;
            case "talk":
                TalkingBehaviour talk = GameObject.FindWithTag("Player").GetComponent<TalkingBehaviour>();
                talk.Set_CurrentTalkType("greet");
                talk.Talk_To_NPC();
                break;
            case "Run":
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().ToggleRun();
                break;
            case "OkButton":
                // Each level-specific case finds its manager again on every press and does nothing
                // when that manager is not in the scene.
                if (FindObjectOfType<Level6Manager>())
                {
                    FindObjectOfType<Level6Manager>().OnOkButtonPressed();
                }
                break;
            // Each Down and Up pair calls the same handler, with true for Down and false for Up,
            // one handler for each side.
            case "AntennaLeftDown":
                if (FindObjectOfType<Level3_FixAntenna>())
                {
                    FindObjectOfType<Level3_FixAntenna>().OnLeftButtonClicked(true);
                }
                break;
            case "AntennaLeftUp":
                if (FindObjectOfType<Level3_FixAntenna>())
                {
                    FindObjectOfType<Level3_FixAntenna>().OnLeftButtonClicked(false);
                }
                break;
            case "AntennaRightDown":
                if (FindObjectOfType<Level3_FixAntenna>())
                {
                    FindObjectOfType<Level3_FixAntenna>().OnRightButtonClicked(true);
                }
                break;
            case "AntennaRightUp":
                if (FindObjectOfType<Level3_FixAntenna>())
                {
                    FindObjectOfType<Level3_FixAntenna>().OnRightButtonClicked(false);
                }
                break;
            case "attack":
                if (FindObjectOfType<Level9_Robbery>())
                {
                    FindObjectOfType<Level9_Robbery>().attackButtonClicked();
                }
                break;
            case "horn":
                // These cases run only while UserPrefs.isSound is on; with sound off, Rattle also
                // skips the baby search, so neither result object appears.
                if (UserPrefs.isSound)
                    SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARHORN);
                break;

            case "Rattle":
                if (UserPrefs.isSound)
                {
                    SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.TOY);
                    // The result is passed into the coroutine by value, so the object hidden later
                    // is the one shown now, even if another press changes BabyFound first.
                    BabyFound = FindObjectOfType<SphereCasting>().FindBaby();
                    Debug.Log("Bool :" + BabyFound);
                    if (BabyFound)
                    {
                        Babyfound.SetActive(true);
                    }
                    else
                    {
                        Notfound.SetActive(true);
                    }
                    StartCoroutine(HideFoundOrNotDialogue(BabyFound));
                }
                break;
        }
    }
    /// <summary>
    /// Waits two seconds, then hides whichever result object the caller showed. Each new Rattle
    /// press starts its own coroutine, running alongside any earlier one.
    /// </summary>
    IEnumerator HideFoundOrNotDialogue(bool found)
    {
        yield return new WaitForSeconds(2f);
        if (found)
        {
            Babyfound.SetActive(false);
        }
        else
        {
            Notfound.SetActive(false);
        }
    }
    // In order to open the homework panel in story..
    public void showHomework()
    {

        // Called by Invoke two seconds after the homework branch in UseButton: it closes the
        // request dialog, hides the gameplay UI and spawns the prefab loaded from Resources.
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "HEY DAD! PLEASE HELP ME IN MY HOMEWORK");
        // GameObject.Find returns only active objects, so GamePlayUI must still be active at this
        // point, or Find returns null and the call throws.
        GameObject.Find("GamePlayUI").SetActive(false);
        Instantiate(Resources.Load("VDAD2/outdoor_game"));
    }

    void ShowTennisDialog()
    {
        // Subtracts 200 times this object's right vector from the dialog's first child's local
        // position, so every call moves the box a further step.
        SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition = SingletonForScripts<TutorialManager>.Instance.Dialog.transform.GetChild(0).localPosition - transform.right * 200;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Ok");
        // Second step of the tennis sequence: the dialog shows "Ok", then ShowNextTarget runs
        // three seconds later.
        Invoke("ShowNextTarget", 3);
    }

    /// <summary>
    /// Ends the tennis sequence. It clears the dialog, frees the player, advances the objective
    /// and, if ToUse has a MomFollow, makes that object follow the player.
    /// </summary>
    void ShowNextTarget()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        if (ItManager.ToUse && ItManager.ToUse.GetComponent<MomFollow>())
        {
            // transform.Find searches only direct children, so GirlFollowPoint must be a direct
            // child of the player object.
            ItManager.ToUse.GetComponent<MomFollow>().Target = FindObjectOfType<PlayerController>().transform.Find("GirlFollowPoint");
            ItManager.ToUse.GetComponent<MomFollow>().isEnableFollow = true;
            // Clearing ToUse stops later use presses from acting on the follower.
            ItManager.ToUse = null;
        }
    }

    /// <summary>
    /// Runs every matching block rather than stopping at the first: a set of independent if blocks
    /// fires for each name or level manager that matches, then a long else-if chain picks at most
    /// one component handler, and last come the Picnic and PlayPiano/TvTask checks. Only the
    /// antenna, main_supply and exercise branches return early. ToUse must be non-null on entry,
    /// since nearly every test dereferences it.
    /// </summary>
    void UseButton()
    {
        // Hides the use button first; branches such as IxnofenController turn it back on when the
        // action can repeat.
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        // The tutorial hint is hidden only when selectedLevel is below 2 and the TutorialManager
        // has a UseButton set.
        if (Constants.selectedLevel < 2 && SingletonForScripts<TutorialManager>.Instance.UseButton)
        {
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }
        // Find matches a direct child named Arrow; its indicator is switched off as soon as the
        // object is used.
        if (ItManager.ToUse.transform.Find("Arrow"))
        {
            ItManager.ToUse.transform.Find("Arrow").gameObject.SetActive(false);
        }
        if (FindObjectOfType<MiniGolf>() && ItManager.ToUse.name.Contains("GolfBall"))
        {
            FindObjectOfType<MiniGolf>().Chip();
        }
        if (FindObjectOfType<Level1Manager>() && ItManager.ToUse.name.Contains("DoorOpener"))
        {
            ItManager.ToUse.GetComponent<DoorOpener>().Open();
        }



        // At most one of these three runs; in a scene with Level6_FixCar, any ToUse that misses
        // the first two name tests toggles the trunk.
        if (FindObjectOfType<level8_Jogging>() && ItManager.ToUse.name.Contains("david"))
        {
            FindObjectOfType<level8_Jogging>().OnNeighborAsked();
        }
        else if (FindObjectOfType<Level7_PoliceReport>() && ItManager.ToUse.name.Contains("police man"))
        {
            FindObjectOfType<Level7_PoliceReport>().reachedPoliceStation();
        }
        else if (FindObjectOfType<Level6_FixCar>())
        {
            FindObjectOfType<Level6_FixCar>().OpenCloseTrunk();
        }

        // With Level3_FixAntenna present, ToUse is destroyed and the method returns before any
        // other branch runs.
        if (FindObjectOfType<Level3_FixAntenna>() && (ItManager.ToUse.name.Contains("Antenna") || ItManager.ToUse.name.Contains("antenna")))
        {
            // Both capitalisations are tested because string.Contains is case-sensitive; since
            // ToUse is destroyed before the return, nothing after it may touch the object.
            FindObjectOfType<Level3_FixAntenna>().PlayerReached();
            Destroy(ItManager.ToUse);
            return;
        }
        if (FindObjectOfType<level8_Jogging>() && ItManager.ToUse.name.Contains("CoffeePos"))
        {
            FindObjectOfType<level8_Jogging>().EndTask(ItManager.ToUse.name);
        }

        // In the electricity level this runs for every ToUse. Setting the tag to Untagged drops
        // the object from any lookup by its old tag.
        if (FindObjectOfType<Level15_Electricity>())
        {
            FindObjectOfType<Level15_Electricity>().OnBoardOpened();
            ItManager.ToUse.tag = "Untagged";
        }

        if (ItManager.ToUse.name.Contains("ParkClean") && FindObjectOfType<Level5_ParkCleanStory>())
        {
            FindObjectOfType<Level5_ParkCleanStory>().NeighborAsked();
        }

        if (ItManager.ToUse.name.Contains("wife"))
        {
            // GameObject.Find needs an active object named surprise; its BoxCollider is turned on
            // before the cake handler runs.
            GameObject.Find("surprise").GetComponent<BoxCollider>().enabled = true;
            FindObjectOfType<decorate_cake>().give_surprise();
        }

        // Starts a timed sequence: a dialog now, ShowTennisDialog after 3 s and ShowNextTarget 3 s
        // after that; isBusy stays true until ShowNextTarget clears it.
        if (ItManager.ToUse.name.Contains("TennisMom"))
        {
            ItManager.ToUse.tag = "Untagged";
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Let go and play tennis.");
            Invoke("ShowTennisDialog", 3);
            FindObjectOfType<PlayerController>().isBusy = true;
        }
        if (ItManager.ToUse.name.Contains("Target2Tennis"))
        {
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
        // orphan_home matches again further down, so change_scene runs before the handover block
        // in the same call.
        if (ItManager.ToUse.name.Contains("orphan_home"))
        {
            FindObjectOfType<HANDLING_DONATION_VIEW>().change_scene();
        }
        if (ItManager.ToUse.name.Contains("homework"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "HEY DAD! PLEASE HELP ME IN MY HOMEWORK");
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            Invoke("showHomework", 2f);
        }
        // Returns early: the component chain, the Picnic block and the piano and TV checks are all
        // skipped, and the player is left busy.
        if (ItManager.ToUse.name.Contains("main_supply"))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            FindObjectOfType<trigger_arrow>().OpenDoor();
            return;
        }
        if (ItManager.ToUse.name.Contains("gift_shop"))
        {
            // Retagging keeps the object findable by name; the bankwindow block picks its greeting
            // by whether an active object with this name exists.
            GameObject.Find("gift_shop_donation").tag = "Untagged";
            FindObjectOfType<chocolate_box_handling>().position_reset();
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey Man, i want chocolate Pack for kids.");
            FindObjectOfType<chocolate_box_handling>().take_box();
            Debug.Log("Assign");
            FindObjectOfType<LevelTargets>().AssignTarget();
        }
        if (ItManager.ToUse.name.Contains("bankwindow"))
        {
            // Comparing with false uses UnityEngine.Object's implicit bool, which is true when
            // Find returned null because no active object has that name.
            if (GameObject.Find("gift_shop_donation") == false)
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello Ma'am, we require your signatures on this cheque.");
            else
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello Sir, Here Are Your Money.");
            FindObjectOfType<giving_checque>().takecheque();
        }
        if (ItManager.ToUse.name.Contains("orphan_home"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hello Sir! I Brought this for kids");
            GameObject orphanHome = GameObject.Find("orphan_home");
            // Disables the home's BoxCollider and hides its first two children before the box is
            // handed over.
            orphanHome.GetComponent<BoxCollider>().enabled = false;
            orphanHome.transform.GetChild(0).gameObject.SetActive(false);
            orphanHome.transform.GetChild(1).gameObject.SetActive(false);
            FindObjectOfType<chocolate_box_handling>().handover_box();
            Debug.Log("Assign");
            FindObjectOfType<LevelTargets>().AssignTarget();
        }
        if (ItManager.ToUse.name.Contains("Instructor") && ItManager.ToUse.GetComponent<TriggerDialog>())
        {
            ItManager.ToUse.GetComponent<TriggerDialog>().Instructor();
        }
        if (ItManager.ToUse.name.Contains("Excercise_") && FindObjectOfType<Level14_Gym>())
        {
            // CopyTransform puts the player at the machine's transform; motion 0 stops the walking
            // animation while the exercise plays.
            GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(ItManager.ToUse.transform);
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            FindObjectOfType<Level14_Gym>().Excercise(ItManager.ToUse.name);
            // ToUse is destroyed and then set to null, so neither this method nor ItManager keeps
            // pointing at the destroyed machine.
            Destroy(ItManager.ToUse);
            ItManager.ToUse = null;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            return;
        }
        // From here on, one else-if chain runs the first test that matches, so order matters. For
        // example, an object with both an Animator and a LawnMowerTask only gets its Animator
        // enabled, because that test comes first.
        if (ItManager.ToUse.GetComponent<SolarSystemTask>())
        {
            // FindGameObjectWithTag returns only active objects, so the pause button must be
            // visible when a chat task starts.
            GameObject.FindGameObjectWithTag("PauseButton").SetActive(false);
            ItManager.ToUse.GetComponent<SolarSystemTask>().StartChat();
        }
        else if (ItManager.ToUse.GetComponent<PaintTask>())
        {
            ItManager.ToUse.GetComponent<PaintTask>().StartBehavior();
        }
        else if (FindObjectOfType<AskForGroceryTask>() && ItManager.ToUse.name.Contains("Ask_"))
        {
            FindObjectOfType<AskForGroceryTask>().GroceryAsked(ItManager.ToUse.name);
        }
        else if (ItManager.ToUse.GetComponent<IxnofenController>())
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            ItManager.ToUse.GetComponent<IxnofenController>().SprayIxnofen();
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("Spray");
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUGSPRAYSOUND);
        }
        else if (ItManager.ToUse.GetComponent<PostTask>())
        {
            // The player is freed before the poster handler runs.
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            ItManager.ToUse.GetComponent<PostTask>().PastePoster();
        }
        else if (ItManager.ToUse.GetComponent<DropMeat>())
        {
            ItManager.ToUse.GetComponent<DropMeat>().MeatDrop();
        }
        else if (ItManager.ToUse.GetComponent<DogWalk>())
        {
            ItManager.ToUse.GetComponent<DogWalk>().SetBehavior();
        }
        else if (ItManager.ToUse.GetComponent<UseBottle>())
        {
            ItManager.ToUse.GetComponent<UseBottle>().PlayUseBottleAnimation();
        }
        else if (ItManager.ToUse.name.Contains("Police") && FindObjectOfType<Level18Manager>())
        {
            FindObjectOfType<Level18Manager>().TaskComplete();
        }
        else if (FindObjectOfType<Level8Controller_New>())
        {
            // In a scene with Level8Controller_New, every ToUse that reaches this point goes to
            // the neighbour handler, so later component tests never run there.
            FindObjectOfType<Level8Controller_New>().OnNeighbourUsed();
        }
        else if (ItManager.ToUse.GetComponent<CleanSnow>())
        {
            ItManager.ToUse.GetComponent<CleanSnow>().ShovelButtonPressed();
        }
        else if (ItManager.ToUse.GetComponent<MakeFoodTask>())
        {
            ItManager.ToUse.GetComponent<MakeFoodTask>().OnStoveTurnedOnOrOff();
        }
        else if (ItManager.ToUse.GetComponent<BoilWater>())
        {
            ItManager.ToUse.GetComponent<BoilWater>().OnStoveTurnedOn();
        }
        else if (ItManager.ToUse.name.Contains("Door") && FindObjectOfType<BoilWater>())
        {
            // A Door in a scene with BoilWater calls Level7Manager, so that scene must also
            // contain a Level7Manager.
            FindObjectOfType<Level7Manager>().EnableCarDrive();
        }
        else if (ItManager.ToUse.GetComponent<TVTurnOn>())
        {
            ItManager.ToUse.GetComponent<TVTurnOn>().SwitchOff();
        }
        else if (ItManager.ToUse.GetComponent<NeighbourTasks>())
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", false);
            ItManager.ToUse.GetComponent<NeighbourTasks>().ToUseClicked();
        }
        else if (ItManager.ToUse.transform.Find("glow"))
        {
            // A child named glow is switched off only when no earlier test matched. Its presence
            // also blocks the DoorOpener test and every later one.
            ItManager.ToUse.transform.Find("glow").gameObject.SetActive(false);
        }
        else if (ItManager.ToUse.GetComponent<DoorOpener>())
        {
            // The static flag is set before Open runs, so it is already true while the door opens.
            SitInsideCar.wantToSitInCar = true;
            ItManager.ToUse.GetComponent<DoorOpener>().Open();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
        }
        else if (FindObjectOfType<Level12bManager>())
        {
            // Like the three manager tests after it, this one ignores ToUse's components, so in
            // these levels the Animator, LawnMowerTask and later handlers are never reached.
            FindObjectOfType<Level12bManager>().OnAntennaHit(ItManager.ToUse.name);
        }
        else if (FindObjectOfType<Level12aManager>())
        {
            FindObjectOfType<Level12aManager>().OnMomInteraction();
        }
        else if (FindObjectOfType<Level13Manager>())
        {
            FindObjectOfType<Level13Manager>().OnItemPicked(ItManager.ToUse.name);
        }
        else if (FindObjectOfType<Level6Manager>())
        {
            FindObjectOfType<Level6Manager>().OnSnowmanMaking();
        }
        else if (ItManager.ToUse.GetComponent<Animator>())
        {
            ItManager.ToUse.GetComponent<Animator>().enabled = true;
        }
        else if (ItManager.ToUse.GetComponent<LawnMowerTask>())
        {
            ItManager.ToUse.GetComponent<LawnMowerTask>().AttachWithPlayer(GameObject.FindWithTag("Player"));
        }
        else if (ItManager.ToUse.GetComponent<PianoTask>())
        {
            ItManager.ToUse.GetComponent<PianoTask>().PlayPiano();
        }
        else if (ItManager.ToUse.GetComponent<CookingTask>())
        {
            ItManager.ToUse.GetComponent<CookingTask>().UseCookingStove();
        }
        else if (ItManager.ToUse.GetComponent<CleanCarTask>())
        {
            ItManager.ToUse.GetComponent<CleanCarTask>().CleanCar();
        }
        else if (ItManager.ToUse.GetComponent<WashTask>())
        {
            ItManager.ToUse.GetComponent<WashTask>().Wash();
        }
        else if (ItManager.ToUse.GetComponent<BBQTask>())
        {
            ItManager.ToUse.GetComponent<BBQTask>().BBQ();
        }
        else if (ItManager.ToUse.GetComponent<FindPetFood>())
        {
            ItManager.ToUse.GetComponent<FindPetFood>().BBQ();
            // The objective advances straight after the pet food handler, in the same call.
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else if (ItManager.ToUse.GetComponent<WatchTask>())
        {
            ItManager.ToUse.GetComponent<WatchTask>().Sit();
        }
        else if (ItManager.ToUse.GetComponent<FireTask>())
        {
            ItManager.ToUse.GetComponent<FireTask>().RemoveFire();
        }
        else if (ItManager.ToUse.GetComponent<ShoppingTask>())
        {
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("pickBottle");
            ItManager.ToUse.GetComponent<ShoppingTask>().StartBehavior();
        }
        else if (ItManager.ToUse.GetComponent<PlaceBreakfastOnTable>())
        {
            ItManager.ToUse.GetComponent<PlaceBreakfastOnTable>().PlaceBreakfast();
        }
        else if (ItManager.ToUse.GetComponent<GiveLunchToChildren>())
        {
            ItManager.ToUse.GetComponent<GiveLunchToChildren>().GiveLunch();
        }
        else if (ItManager.ToUse.GetComponent<PuzzleGameTask>())
        {
            GameObject.FindGameObjectWithTag("PauseButton").SetActive(false);
            ItManager.ToUse.GetComponent<PuzzleGameTask>().StartChat();
        }
        else if (ItManager.ToUse.name.Contains("AntsPosition"))
        {
            // The whole AntsPosition object is passed to KillAnts.
            FindObjectOfType<AntInfestation>().KillAnts(ItManager.ToUse);
        }
        else if (ItManager.ToUse.GetComponent<TvSwitch>())
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("pickBottle");
            // The walk button is hidden along with the use button hidden at the top of this
            // method.
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
            ItManager.ToUse.GetComponent<TvSwitch>().SwitchOff();
        }
        else if (ItManager.ToUse.GetComponent<StainTask>())
        {
            ItManager.ToUse.GetComponent<StainTask>().StartMachine();
        }
        else if (ItManager.ToUse.GetComponent<GetKidToSleepTask>())
        {
            ItManager.ToUse.GetComponent<GetKidToSleepTask>().StartBehavior();
        }
        else if (ItManager.ToUse.GetComponent<WallBehavior>())
        {
            ItManager.ToUse.GetComponent<WallBehavior>().StartPainting();
        }

        // Runs after the chain for any ToUse whenever a Picnic is in the scene. AssignTarget is
        // called twice, once on the found LevelTargets and once through the static
        // LevelTargets.Instance.
        if (FindObjectOfType<Picnic>())
        {
            Debug.Log("Picnic");
            FindObjectOfType<Picnic>().Traget.SetActive(true);
            FindObjectOfType<LevelTargets>().AssignTarget();
            FindObjectOfType<Picnic>().CarTarget.SetActive(false);
            // kidBoy, Girl and pet are each checked before being deactivated, so any of them may
            // be left unassigned.
            if (FindObjectOfType<Picnic>().kidBoy)
                FindObjectOfType<Picnic>().kidBoy.SetActive(false);
            if (FindObjectOfType<Picnic>().Girl)
                FindObjectOfType<Picnic>().Girl.SetActive(false);
            if (FindObjectOfType<Picnic>().pet)
                FindObjectOfType<Picnic>().pet.SetActive(false);

            LevelTargets.Instance.AssignTarget();
        }
        // Separate from the main chain, so a PlayPiano or TvTask handler runs even when an earlier
        // block already matched the same object.
        if (ItManager.ToUse.GetComponent<PlayPiano>())
        {
            ItManager.ToUse.GetComponent<PlayPiano>().Play_Piano();
        }
        else if (ItManager.ToUse.GetComponent<TvTask>())
        {
            ItManager.ToUse.GetComponent<TvTask>().SwitchOnOrOff();
        }
    }
}
