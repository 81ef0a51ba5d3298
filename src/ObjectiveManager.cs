/*
 * Shows the current level's objective text one step at a time in a sliding panel. When QuestSystem
 * reports that initialization is done, the first objective is shown and the panel slides. Each
 * later NextObjective call picks the level's string array from UserPrefs.LevelOrder and shows the
 * entry at Number, then advances it. ShowText also asks LevelTargets for a target with each
 * objective. ShowText2 only changes the text. When a level runs out of objectives, either one
 * hides the panel and disables the LevelTargets target. Visible toggles the panel between two
 * anchored positions through an iTween value tween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class ObjectiveManager : SingletonForScripts<ObjectiveManager>
{

    /// <summary>
    /// The panel that is deactivated once a level's objectives run out.
    /// </summary>
    public GameObject Objective;
    /// <summary>
    /// Receives each objective string; SetText, ShowText and ShowText2 all write to it.
    /// </summary>
    public Text ObjectiveText;
    public bool isvisible = false;
    public ITweenMagic Up, down;
    /// <summary>
    /// Each array lists one level's objectives in play order, and each call shows the next entry.
    /// The order here must therefore match the order in which gameplay completes the steps.
    /// </summary>
    string[] Level1 = { "Pick up the water bottle and put it in pan .", "pick up the milk box and put it in pan and wait for it to boil ","Pick up the baby food box and put it in pan ","Pick up the bowl and go near the baby.", "Go near to the baby." };
    string[] Level2 = { "Pickup baby", "Put baby in the cradle to change her diaper", "Remove the diaper." };
    string[] Level3 = { "Drive the car.", "Enter in the shop and pick the basket", "Pick up the train from the shelf", "Pick up the dragon from the shelf", "Pick up the spinner from the shelf", "Go to the counter ", "Pick up the shopping bag", "Go back to the car " };
    string[] Level4 = { "Pickup baby", "Place the baby in the tub", "Apply baby shampoo." };
    string[] Level5 = { "Pickup baby", "Place baby in the crib", "Sing him a lullaby." };
    string[] Level6 = { "Pickup baby", "Place the baby on chair", "Feed him." };
    string[] Level7 = { "Go to the living.", "Read and press the right button according to the instruction." };
    string[] Level8 = { "Find the remote ", "Go and turn on the TV" };
    string[] Level9 = { "Find the baby with play toy sound" };

    string[] Level10 = { "Go to the kid girl.", "Play with the kid girl." };
    /// <summary>
    /// Entries are used one per call, so a repeated line, as here, stays on screen for two
    /// successive calls.
    /// </summary>
    string[] Level11 = { "Go to the baby near couch.", "Dress him up. ", "Take him to the baby pool.","Take him to the baby pool.", "Pick up the dragon toy from the tv table.", "Drop it in the baby pool.", "Pick up the spinner from the tv table.", "Drop it in the baby pool.", "Pick up the train from the tv table.", "Drop it in the baby pool." };
    string[] Level12 = { "Pick up the dragon toy from the ground.", "Put it on proper place.", "Pick up the spinner from the ground.", "put it on proper place.",  "Pick up the train from the ground.", "Put it on proper place." };
    string[] Level13 = { "Grab some cocoa powder.  ", "Put in cake plate.", "Grab the Plate", "Put the plate in oven to bake.", "Keep an eye on the timer.", "Make the layers Of the cake. Pick the blue icing. ", "Place the creamy icing on the cake", "Pick the pink icing. ", "Place the creamy icing on the cake. ", "Pick the yellow icing. ", "Place the creamy icing on the cake. ", "Pick up the the cake. ", "Place the cake on the table. " };
    string[] Level14 = { "Pickup baby", "Place the baby on car back seat", "Enter the car and drive to the clinic.", "Pickup baby", "Take the baby to the doctor room", "Feed him." };
    string[] Level15 = { "Drive to the pet shop.", "Move to the pet shop door.","Choose the pet of your choice.","Drive to the house." };
    string[] Level16 = { "Go to the balcony on the first floor", "Drive the RC car" };
    string[] Level17 = { "Drive a car ", "Pick Basket form car ", "Place it on picnic sheet ", "Pick teddy bear from car","Place it on picnic sheet.", "Pick Toy basket from car", "Place it on picnic sheet" , "Pick donut from car ", "Place it on picnic sheet", "Pick cake from car ", "Place it on picnic sheet" };
    string[] Level18 = { "Pick up the base cylinder.","Drop it on proper place.","Pick up the upper box from the ground.","Drop it on proper place.","Pick up the slider from the ground.","Drop it on proper place.","Pick up the stairs from the ground.","Drop it on proper place." };
    string[] Level19 = { "Take your dog from the yard. ", "Walk aroung the neighbourhood. ", "Take your dog to the dog house. ", "Take dog food from the kitchen counter.", "Give dog food to the dog." };
    string[] Level20 = { "Go to the baby." };
    string[] Level21 = { "Pickup baby", "Place the baby in cot" };
    string[] Level22 = { "Take bread and place it in plate.", "Take jam and spread it on bread.", "Pick sandwich.", "Go near to the baby." };
    string[] Level23 = { "Drop the kid to school." };
    string[] Level24 = { "Go near to the boy.", "Spray on insects.", "Pick up the vacuum cleaner.", "Clean all dirty spots." };
    string[] Level25 = { "Open the power supply box in the garage." };
    string[] Level26 = { "Go to the garage and mix the paints", "Mix blue and yellow paint to make green paint", "Pick up the paint bucket.", "Place paint bucket in the dining room.", "Pick up the paint brush.", "Paint the wall. ", "Paint the wall." };
    string[] Level27 = { "Climb up the ladder.", "Rotate antenna till you get good signals."};
    string[] Level28 = { "Ask your wife to play tennis with you.","Lets go to the tennis court." };
    string[] Level29 = { "Go to the lake for fishing.", "Lets go to the tennis court." };
    /// <summary>
    /// Level30 is the last array; NextObjective's cases 0–29 map onto Level1–Level30.
    /// </summary>
    string[] Level30 = { "Throw all 6 paper balls in dustbin", "Place BAG, BOOK & BALL onto the TV shelf & CRISPS on the TABLE." };

   

    /// <summary>
    /// Index of the next objective to show. It starts at 0 and only grows, and all three show
    /// methods share it, so it never rewinds within this instance.
    /// </summary>
    int Number;


    // Use this for initialization
    void OnEnable()
    {
        // Subscribing only while enabled means the first objective waits for the quest system to
        // finish initializing, and a disabled panel gets no callback.
        QuestSystem.onInitializeDone += OnStart;

    }
    void OnDisable()
    {
        QuestSystem.onInitializeDone -= OnStart;
    }

    /// <summary>
    /// Shows the first objective, then flips isvisible from its false default to true, which slides
    /// the panel from y 0 to y -100.
    /// </summary>
    void OnStart()
    {
        NextObjective();
        Visible();
    }
    /// <summary>
    /// Advances the current level by one objective on each call.
    /// </summary>
    public void NextObjective()
    {



        // LevelOrder maps the selected slot to a 1-based level number, so subtracting 1 picks the
        // case. For example, a value of 3 gives case 2 and Level3. A result outside 0–29 matches
        // no case and changes nothing.
        switch (UserPrefs.LevelOrder[Constants.selectedLevel] - 1)
        {
           

            // Cases using ShowText2 change only the text; cases using ShowText also ask
            // LevelTargets for a new target each step.
            case 0:
                ShowText2(Level1);
                break;

            case 1:
                ShowText(Level2);
                break;

            case 2:
                ShowText2(Level3);
                break;

            case 3:
                ShowText(Level4);
                break;

            case 4:
                ShowText(Level5);
                break;
            case 5:
                ShowText(Level6);
                break;
            case 6:
                ShowText(Level7);
                break;
            case 7:
                ShowText(Level8);
                break;
            case 8:
                ShowText(Level9);
                break;
            case 9:
                ShowText(Level10);
                break;
            case 10:
                Debug.Log("ShowTwo");
                ShowText2(Level11);
                break;
            case 11:
                Debug.Log("ShowTwo");
                ShowText2(Level12);
                break;
           

            case 12:

                ShowText(Level13);
                break;

            case 13:
                ShowText(Level14);
                break;
            case 14:
                ShowText(Level15);
                break;
            case 15:
                ShowText(Level16);
                break;
            case 16:
                ShowText2(Level17);
                break;
            case 17:
                ShowText2(Level18);
                break;
            case 18:
                ShowText(Level19);
                break;
            case 19:
                ShowText(Level20);
                break;
            case 20:
                ShowText(Level21);
                break;
            case 21:
                ShowText2(Level22);
                break;
            case 22:
                ShowText(Level23);
                break;
            case 23:
                ShowText(Level24);
                break;
            case 24:
                ShowText(Level25);
                break;
            case 25:
                ShowText(Level26);
                break;
            case 26:
                ShowText(Level27);
                break;
            case 27:
                ShowText(Level28);
                break;
            case 28:
                ShowText(Level29);
                break;
            case 29:
                ShowText(Level30);
                break;
        }
    }
    /// <summary>
    /// Shows the next entry of any array without touching LevelTargets. Unlike ShowText and
    /// ShowText2, it does nothing once the array is exhausted, so the panel stays open.
    /// </summary>
    public void SetText(string[] array)
    {
        if (Number < array.Length)
        {
            // GetChild(0) must exist or this throws; the Animator on that child is optional and
            // only plays the blink trigger.
            if (gameObject.transform.GetChild(0).GetComponent<Animator>())
            {
                gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger("blink");
            }
           
            ObjectiveText.text = array[Number];
            
            // Incremented after reading, so Number equals the count of objectives shown so far.
            Number++;
        }
       
    }

    void ShowText(string[] array)
    {
        
        // Index 0 is the first objective; once Number reaches the length, the else branch closes
        // the level out.
        if (Number < array.Length)
        {
            

            if (gameObject.transform.GetChild(0).GetComponent<Animator>())
            {

                gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger("blink");
            }
            
            ObjectiveText.text = array[Number];
            Number++;
            // When no LevelTargets instance is set, the text still advances without a target.
            if (LevelTargets.Instance)
            {
                Debug.Log("assignTarget");
                // One AssignTarget call is made for each objective shown, so the targets advance
                // in step with the text.
                LevelTargets.Instance.AssignTarget();
            }
            
        }
        else
        {
            
            // Once every objective has been shown, the panel is hidden and the target disabled.
            Objective.SetActive(false);
            // The scene is searched to test for LevelTargets and again to call it; the panel is
            // hidden whether or not one is found.
            if (FindObjectOfType<LevelTargets>())
            {
                FindObjectOfType<LevelTargets>().DisableTarget();
            }
        }
    }
    void ShowText2(string[] array)
    {
        // Mirrors ShowText except that LevelTargets is untouched until the objectives run out.
        Debug.Log("ShowTwo");
        if (Number < array.Length)
        {
           
            if (gameObject.transform.GetChild(0).GetComponent<Animator>())
            {
                gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger("blink");
            }
            
            ObjectiveText.text = array[Number];
            Number++;
        }
        else
        {
        
            // With a 3-entry array, the fourth call lands here: Number is 3, which is not less
            // than 3.
            Objective.SetActive(false);
            if (FindObjectOfType<LevelTargets>())
            {
                FindObjectOfType<LevelTargets>().DisableTarget();
            }
        }
    }
    /// <summary>
    /// Each call flips isvisible and slides the panel over 0.4 s. Becoming visible moves it from y
    /// 0 to y -100, and becoming hidden moves it from y -100 to y 0.
    /// </summary>
    public void Visible()
    {

        isvisible = !isvisible;

        if (isvisible)
        {
            PlayUIMovement(Vector2.zero, new Vector2(0, -100));

        }
        if (!isvisible)
        {
            PlayUIMovement(new Vector2(0, -100), Vector2.zero);
        }

    }
    // iTween's onupdate callback: places the panel at the tweened position.
    void MoveGuiElement(Vector2 position)
    {
        // Uses the anchored position, so the offset is relative to the panel's anchors rather than
        // its parent's origin.
        GetComponent<RectTransform>().anchoredPosition = position;
    }

    public void PlayUIMovement(Vector2 initialPosition2D, Vector2 targetPosition2D)
    {

        // Snapping to the start point first makes every slide begin from a fixed position, even if
        // an earlier tween stopped partway. The from value below is then read back from this
        // position.
        GetComponent<RectTransform>().anchoredPosition = initialPosition2D;

        // iTween calls MoveGuiElement by name with each interpolated Vector2 and names
        // OnMovementTweenCompleted as the completion callback. The linear ease with no loop gives
        // constant speed for 0.4 s.
        iTween.ValueTo(gameObject, iTween.Hash(
            "delay", 0f,
            "from", GetComponent<RectTransform>().anchoredPosition,
            "to", targetPosition2D,
            "time", 0.4f,
            "looptype", iTween.LoopType.none,
            "onupdate", "MoveGuiElement",
            "oncomplete", "OnMovementTweenCompleted",
            "easetype", iTween.EaseType.linear));
    }
}
