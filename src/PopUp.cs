using UnityEngine;

/// <summary>
/// The dress-up pop-up: it holds the top and bottom cloth buttons, and the select and unlock
/// buttons that ClothSelectedButton switches. A locked cloth is remembered in SelectedCloth for
/// the unlock button.
/// </summary>
public class PopUp : MonoBehaviour
{
    public GameObject selectButton;
    public GameObject unlockButton;
    /// <summary>
    /// Indexed by UserPrefs.selectedBottom and UserPrefs.selectedTop; each entry carries a
    /// ClothSelectedButton.
    /// </summary>
    public GameObject[] bottoms;
    public GameObject[] tops;
    [HideInInspector]
    public ClothSelectedButton SelectedCloth;

    /// <summary>
    /// The unlock button's handler: shows a rewarded video, whose reward unlocks the cloth that armed
    /// it and wears it.
    /// </summary>
    public void UnlockSelectedCloth()
    {
        ClothSelectedButton cloth = SelectedCloth;
        if (cloth)
        {
            SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo(reward => cloth.UnlockedDress());
        }
    }
}
