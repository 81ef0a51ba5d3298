using UnityEngine;

/// <summary>
/// The boil-water-on-the-stove step. UseBottle sets addedWater once the water is poured; then Use
/// on the stove (OnStoveTurnedOn) lights it and moves the objective on. The level goes on from the
/// door (Level7Manager) while this object is still present.
/// </summary>
public class BoilWater : MonoBehaviour
{
    public bool addedWater;
    /// <summary>
    /// The stove's flame or boiling effect; optional.
    /// </summary>
    public GameObject flame;

    bool stoveOn;

    public void OnStoveTurnedOn()
    {
        if (stoveOn)
        {
            return;
        }
        if (!addedWater)
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Add water first.");
            Invoke("HideDialog", 2f);
            return;
        }
        stoveOn = true;
        if (flame)
        {
            flame.SetActive(true);
        }
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
    }

    void HideDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }
}
