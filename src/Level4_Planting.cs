/*
 * Runs the shovel step of the planting task through two static events. OnEnable subscribes to them
 * and OnDisable unsubscribes. Picking the "Shovel" item snaps the player to shovelPickPosition and
 * then moves the hand IK through three timed states. Each shovel stroke sets the bar from
 * cleanTool.percentageDone. Once the bar is full, the player is locked and EndTaskWon completes
 * the quest task once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level4_Planting : MonoBehaviour
{
    CleanerTool[] tools;
    public Texture2D texture;
    Image bar;
    public CleanerTool cleanTool;
    public Transform shovelPickPosition;
    public Transform handTarget;
    public Transform hand_LTargetInPlayer;

    bool won;

    private void OnEnable()
    {
        CleanSnow.onEndShovel += CleanSnow_onEndShovel;
        HandPosition.onPickItem += HandPosition_onPickItem;
    }

    private void OnDisable()
    {
        CleanSnow.onEndShovel -= CleanSnow_onEndShovel;
        HandPosition.onPickItem -= HandPosition_onPickItem;
    }

    private void HandPosition_onPickItem(string _name)
    {
        switch (_name)
        {
            case "Shovel":
                CharacterIK charIK = FindObjectOfType<CharacterIK>();
                // Copies onto the root transform so the whole character moves, not just the IK
                // object.
                charIK.transform.root.transform.CopyTransform(shovelPickPosition);
                charIK.Hand_Target_R = handTarget;
                charIK.LevelNo = 3;
                charIK.isActiveIK = true;
                // Timing: right-hand IK on the pick target right away, off at 0.25 s, then on at
                // 0.45 s with the shovel grips.
                Invoke("DeActiveIK",0.25f);
                Invoke("ActicveShoverIK",0.45f);
                break;
            default:
                break;
        }
    }

    void DeActiveIK()
    {
        CharacterIK charIK = FindObjectOfType<CharacterIK>();
        charIK.isActiveIK = false;
    }

    void ActicveShoverIK()
    {
        CharacterIK charIK = FindObjectOfType<CharacterIK>();
        charIK.isActiveIK = true;
        charIK.weight = 0;
        charIK.FollowRotation = true;
        charIK.targetWieght = 0.85f;
        // Transform.Find looks for the named child under the CharacterIK object and returns null
        // if it is absent.
        charIK.Hand_Target_R = charIK.transform.Find("ShoweRightHandIK");
        charIK.Hand_Target_L = hand_LTargetInPlayer;
    }

    void Start ()
	{
		// Hides the Env_AreaDigged object if one exists in the scene.
		if(FindObjectOfType<Env_AreaDigged>() && FindObjectOfType<Env_AreaDigged>().gameObject)
			FindObjectOfType<Env_AreaDigged>().gameObject.SetActive(false);

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton,false);
        tools = FindObjectsOfType<CleanerTool>();
	}

    

    void CleanSnow_onEndShovel()
    {
        if(bar == null)
            bar = SingletonForScripts<References>.Instance.shovelFill.GetComponent<Image>();
        
        // The bar fills at twice cleanTool's percentage, so it is full at 0.5. For example, 0.3
        // shows 0.6.
        bar.fillAmount = cleanTool.percentageDone*2;
        // This fires on every shovel stroke after the bar is full; EndTaskWon completes the task
        // only once.
        if(bar.fillAmount >= 1)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton,false);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("EndTaskWon", 2);
        }
    }

    void EndTaskWon()
    {
        if (!won)
        {
            // Set first, so the repeated invokes queued by later strokes do nothing.
            won = true;
            SingletonForScripts<References>.Instance.DigitalClockSprite.SetActive(false);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
            FindObjectOfType<CharacterIK>().isActiveIK = false;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
    }
}
