using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gift delivery: DropTask reports each gift dropped at its place and ends the step itself two
/// seconds later; this thanks the player for the gift in the meantime.
/// </summary>
public class Level9Manager : MonoBehaviour
{
    public string thanksLine = "Thank you for the gift!";

    /// <summary>
    /// Names of the gifts delivered so far, in the order they were dropped.
    /// </summary>
    public List<string> deliveredGifts = new List<string>();

    public void OnGiftDropped(string giftName)
    {
        deliveredGifts.Add(giftName);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, thanksLine);
        // Hidden before DropTask completes the step at 2 s.
        Invoke("deleteDialog", 1.5f);
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }
}
