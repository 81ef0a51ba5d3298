/*
 * Runs the washing-machine stain puzzle together with TouchListener. Wash marks the clothes as
 * loaded, enables the three bottle colliders, saves the player's pose and moves them to
 * finalposition. It also points the SmoothFollow camera at bottleCam with zero distance and height
 * and opens TouchListener to bottle clicks. A correct bottle makes TouchListener set hasMaterial
 * and call ResetMom, which restores the pose and camera. StartMachine then plays the wash and
 * completes the task after three seconds.
 */
using UnityEngine;

public class StainTask : MonoBehaviour
{
    bool hasCloths;
    public bool hasMaterial;
    bool Washing;
    public int stainType;
    public GameObject aa;
    public GameObject bb;
    public GameObject cc;
    public GameObject bottleCam;
    Vector3 MomPos;
    Quaternion MomRot;
    public Transform finalposition;
    public TouchListener touch;
    /// <summary>
    /// Set while a hint is showing and cleared by HideShow, so hints don't stack.
    /// </summary>
    bool show;
    float dist;
    float hei;

    void Start()
    {
        show = false;
        hasCloths = false;
        hasMaterial = false;
        Washing = false;
        // One of the three stains: 1 water, 2 vinegar, 3 detergent (see TouchListener).
        stainType = Random.Range(1, 4);
    }

    public void Wash()
    {
        gameObject.tag = "UseItem";
        hasCloths = true;
        if (!hasMaterial && !show)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "add appropriate Material inside Machine. ");
            show = true;
            Invoke("HideShow", 2f);
        }
        aa.GetComponent<BoxCollider>().enabled = true;
        bb.GetComponent<BoxCollider>().enabled = true;
        cc.GetComponent<BoxCollider>().enabled = true;
        // Pose and camera values are saved here for ResetMom to restore. Calling ResetMom before
        // Wash would apply unset default values.
        MomPos = GameObject.FindGameObjectWithTag("Player").transform.position;
        MomRot = GameObject.FindGameObjectWithTag("Player").transform.rotation;
        GameObject.FindWithTag("Player").transform.position = finalposition.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = finalposition.localEulerAngles;
        // Clearing bottleSelected opens TouchListener to bottle clicks.
        touch.bottleSelected = false;

        // ProtectFromWall is off while the camera holds the bottle view; ResetMom turns it back
        // on.
        FindObjectOfType<SmoothFollow>().GetComponent<ProtectFromWall>().enabled = false;
        FindObjectOfType<SmoothFollow>().target = bottleCam.transform;
        dist = FindObjectOfType<SmoothFollow>().distance;
        hei = FindObjectOfType<SmoothFollow>().height;
        FindObjectOfType<SmoothFollow>().height = 0f;
        FindObjectOfType<SmoothFollow>().distance = 0f;
    }

    public void StartMachine()
    {
        // Washing blocks a second start. If an item is missing, a single hint shows instead, with
        // clothes checked before material.
        if (!Washing && hasCloths && hasMaterial)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("cooking");
            Washing = true;
            Invoke("EndTask", 3f);
        }
        else if (!hasCloths)
        {
            if (!show)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "place Cloths in side Machine");
                show = true;
                Invoke("HideShow", 3f);
            }
        }
        else if (!hasMaterial && !show)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "add appropriate Material inside Machine. ");
            show = true;
            Invoke("HideShow", 3f);
        }
    }

    public void ResetMom()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GameObject.FindWithTag("Player").transform.position = MomPos;
        GameObject.FindWithTag("Player").transform.rotation = MomRot;
        FindObjectOfType<SmoothFollow>().GetComponent<ProtectFromWall>().enabled = true;
        // The camera goes back to the object named CameraFollow, not to a saved target.
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
        FindObjectOfType<SmoothFollow>().height = hei;
        FindObjectOfType<SmoothFollow>().distance = dist;
    }

    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Thank you for your help!");
    }

    void EndTask()
    {
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
