/*
 * An NPC that asks for a toolbox when the player enters its trigger and takes it when the player
 * carries it in. A carried item tagged wrongItem is refused; an item whose name contains Toolbox
 * is moved once into ToolPlacement while the player is held busy and set idle. Three seconds later
 * EndTask closes the dialog, completes the quest task and frees the player.
 */
using UnityEngine;

public class OldManStuff : MonoBehaviour
{

    public bool gotTool;
    public Transform ToolPlacement;
    Animator _animator;
    GameObject tool;
    void Start() {
        // PickInHand uses this cached Animator, so Start must run before a handover.
        _animator = GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider c) {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true,"please bring my toolbox from garage..");
        }
        // The refusal returns early and leaves gotTool unset, so the player can still come back
        // with the toolbox.
        if (c.gameObject.CompareTag("Player") && c.gameObject.GetComponent<InteractionManager>() && c.gameObject.GetComponent<InteractionManager>().ToPickUp && c.gameObject.GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "No ! that's not what i want! >:( ");
            return;
        }
        if (c.gameObject.CompareTag("Player") && !gotTool && c.gameObject.GetComponent<InteractionManager>().ToPickUp != null && c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("Toolbox"))
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks :) ");
            gotTool = true;
            PickInHand();
            tool = c.gameObject.GetComponent<InteractionManager>().ToPickUp;
            Debug.Log(tool.name);
            // Clearing ToPickUp first stops the player from still holding the toolbox after it is
            // reparented.
            c.gameObject.GetComponent<InteractionManager>().ToPickUp = null;
            tool.transform.SetParent(ToolPlacement);
            tool.transform.localPosition = Vector3.zero;
            tool.transform.localEulerAngles = Vector3.zero;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
            // Setting motion to 0 stops the player's walk blend while the handover plays.
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("EndTask", 3);
        }
    }
    void OnTriggerExit(Collider c) {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "please bring my toolbox from garage..");
        }
    }

    void EndTask()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Thanks :) ");
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }

    public void PickInHand()
    {
        _animator.SetTrigger("pick");
    }
}
