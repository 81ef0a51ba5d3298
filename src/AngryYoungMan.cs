/*
 * Shows an angry dialog when the player enters this trigger, hides it two seconds later through
 * deleteDialog, and sets the piano's askedGrandpa flag, which InteractionManager checks before
 * letting the piano be used.
 */
using UnityEngine;

public class AngryYoungMan : MonoBehaviour
{
    bool show;
    public PlaySequence piano;
    bool objective;
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="Player" && !show)
        {
            show = true;
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "I'm very angry...!!!  >:( ");
            Invoke("deleteDialog", 2f);
            piano.askedGrandpa = true;
            // objective is never cleared, so the objective advances only on the first entry even
            // though the dialog can show again.
            if (!objective)
            {
                objective = true;
                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            }
        }
    }

    public void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "I'm very angry...!!!  >:( ");
        show = false;
    }
}
