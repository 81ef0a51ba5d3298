/*
 * An NPC trigger that asks for tools when the player enters and takes a toolbox the player is
 * carrying. Handing it over busies the player, plays the NpcWalk pick animation and reparents the
 * toolbox to ToolPlacement. Three seconds later EndTask closes the dialog, completes the quest
 * task and frees the player.
 */
using UnityEngine;

public class NeighbourTask : MonoBehaviour
{
    public bool gotTool;
    public Transform ToolPlacement;
    GameObject tool;

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Can you give me your tools");
        }
        // A carried item tagged wrongItem replaces the request with a refusal and returns before
        // the toolbox check.
        if (c.gameObject.CompareTag("Player") && c.gameObject.GetComponent<InteractionManager>() && c.gameObject.GetComponent<InteractionManager>().ToPickUp && c.gameObject.GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "No ! that's not what i want!");
            return;
        }
        // The item counts as the toolbox when its name contains Toolbox; gotTool makes the
        // handover happen once.
        if (c.gameObject.CompareTag("Player") && !gotTool && c.gameObject.GetComponent<InteractionManager>().ToPickUp != null && c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("Toolbox"))
        {
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks");
            gotTool = true;
            GetComponent<NpcWalk>().PickInHand();
            tool = c.gameObject.GetComponent<InteractionManager>().ToPickUp;
            // Clearing ToPickUp takes the toolbox out of the player's hands before it moves to the
            // NPC.
            c.gameObject.GetComponent<InteractionManager>().ToPickUp = null;
            tool.transform.SetParent(ToolPlacement);
            // Zero local position and rotation seat the toolbox exactly on ToolPlacement.
            tool.transform.localPosition = Vector3.zero;
            tool.transform.localEulerAngles = Vector3.zero;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("EndTask", 3);
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Can you give me your tools");
        }
    }

    void EndTask()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Thanks");
        FindObjectOfType<QuestSystem>().TaskComplete();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
