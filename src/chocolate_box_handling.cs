using UnityEngine;

public class chocolate_box_handling : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject box;
    public GameObject arrow;
    public Transform pickup_chocolates;
    public Transform box_view;
    public Transform box_pos;
    public Transform handover_pos;
    public GameObject giftshop;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    /// <summary>
    /// The collider is disabled so the shop cannot be used again while the dialogue sequence runs.
    /// </summary>
    public void take_box()
    {
        giftshop.GetComponent<BoxCollider>().enabled=false;
        arrow.SetActive(false);
        Invoke("next_dialogue", 2.5f);

    }

    void clear_dialogue()
    {
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
        TutorialManager.Instance.DialogBox(false, string.Empty);
    }
    /// <summary>
    /// Shows the line, then points the camera at the box for 2.5 seconds before clear_dialogue
    /// returns it to the player.
    /// </summary>
    void next_dialogue()
    {
        TutorialManager.Instance.DialogBox(false, string.Empty);
        TutorialManager.Instance.DialogBox(true, "Here You Go Sir");  
        box.SetActive(true);
        box.transform.GetChild(0).gameObject.SetActive(true);
        FindObjectOfType<SmoothFollow>().target= box_view;
        Invoke("clear_dialogue", 2.5f);
    }

    public void position_reset()
    {
       // moving PC back to its original position
        GameObject.FindWithTag("Player").transform.position =  pickup_chocolates.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = pickup_chocolates.localEulerAngles;
    }
    /// <summary>
    /// The box leaves the player's hand for the orphan home's hand-over spot, so the hand is free for
    /// the next item.
    /// </summary>
    public void handover_box()
    {
        FindObjectOfType<HandPosition>().Grabed = false;
        box.transform.SetParent(handover_pos);
        box.transform.localPosition = Vector3.zero;
    }

}
