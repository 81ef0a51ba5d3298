/*
 * Plays the pouring action for an ingredient object and reports it to whichever cooking task is in
 * the scene. PlayUseBottleAnimation drives the player's left hand to pickpoint through
 * CharacterIK, locks the player and, if bottle is set, moves them to it. After one second the pour
 * sound plays and the Use flag is cleared. After six seconds Reset frees the player, switches IK
 * off and moves this object to a fixed pose.
 */
using UnityEngine;

public class UseBottle : MonoBehaviour
{
    Animator anim;
    public GameObject bottle;
    public Transform pickpoint;
    CharacterIK characterIK;

    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        characterIK = FindObjectOfType<CharacterIK>();
        // Falls back to the Player's CharacterIK when FindObjectOfType finds none.
        if (!characterIK)
        {
            characterIK = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterIK>();
        }
        characterIK.LevelNo = 3;
        characterIK.FollowRotation = true;

    }
    /// <summary>
    /// ContextMenu lets this be run from the component's menu in the Unity editor.
    /// </summary>
    [ContextMenu("PlayUseBottleAnimation")]
    public void PlayUseBottleAnimation()
    {
        transform.GetChild(0).gameObject.SetActive(false);

        characterIK.Hand_Target_L = pickpoint;
        characterIK.isActiveIK = true;
        Invoke("PlaySound", 1);

        GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        anim.SetBool("Use", true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        if (bottle)
        {
            GameObject.FindWithTag("Player").transform.position = bottle.transform.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = bottle.transform.localEulerAngles;
        }
        Invoke("Reset", 6f);
    }

    void PlaySound()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.ADDSODASOUND);
        anim.SetBool("Use", false);
    }

    public void Reset()
    {
        transform.position = new Vector3(200.16f, 1.278f, 19.444f);
        transform.localEulerAngles = new Vector3(270, 0, 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        characterIK.isActiveIK = false;
        // Only the first task found is told. MakeFoodTask receives this object's name, and
        // BoilWater gets its water flag and an objective step. In a Level13Manager scene a
        // LevelTargets target is assigned; otherwise only the objective advances.
        if (FindObjectOfType<MakeFoodTask>())
        {
            FindObjectOfType<MakeFoodTask>().addItemsInPan(gameObject.name);
        }
        else if (FindObjectOfType<BoilWater>())
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            FindObjectOfType<BoilWater>().addedWater = true;
        }
        else if(FindObjectOfType<Level13Manager>())
        {
            FindObjectOfType<LevelTargets>().AssignTarget();
            Debug.Log("TargetAssign");
        }
        else
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }
}
