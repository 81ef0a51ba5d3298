using UnityEngine;

/// <summary>
/// Helping the neighbour move house: the player carries a box while the neighbour carries his own
/// (NeighborController_Level13). DropTask reports the player's drop and ends the step itself two
/// seconds later; the neighbour reports when his last box is down.
/// </summary>
public class Level13_NeighborShift : MonoBehaviour
{
    /// <summary>
    /// The glow on the player's drop spot, hidden once the box is down.
    /// </summary>
    public GameObject dropGlow;
    public string thanksLine = "Thanks for the help, neighbour!";

    public bool boxDropped;
    public bool neighborDropped;

    public void BoxDropped()
    {
        boxDropped = true;
        if (dropGlow)
        {
            dropGlow.SetActive(false);
        }
    }

    /// <summary>
    /// Called once, when the neighbour has put down his last box and reached his final spot.
    /// </summary>
    public void NeighborDropped()
    {
        neighborDropped = true;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, thanksLine);
        Invoke("deleteDialog", 2f);
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }
}
