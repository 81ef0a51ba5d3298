/*
 * Handles one clothing button in the wardrobe pop-up. On start, it highlights itself and applies
 * its texture if its index matches the saved top or bottom. Clicking a locked button shows the
 * pop-up's unlock button and records this button. Otherwise the click moves the highlight, saves
 * the choice in UserPrefs, applies the texture and triggers the character's dress change.
 */
using UnityEngine;


public class ClothSelectedButton : MonoBehaviour
{
    /// <summary>
    /// Position of this button in the PopUp tops or bottoms array. ButtonClicked uses the saved
    /// index to find the button that was highlighted before, so the two must match.
    /// </summary>
    public int index;
    public bool isTop;
    public Constants.ClothesType clothType;
    DressController momDress;
    public GameObject lockedSprite;
    public GameObject selectedSprite;
    public GameObject mommy;
    public Material mat;
    public Texture tex;
    PopUp pp;
    

    void Start()
    {
        pp = GetComponentInParent<PopUp>();
        momDress = mommy.GetComponent<DressController>();
        if (isTop)
        {
            if (UserPrefs.selectedTop == index)
            {
                selectedSprite.SetActive(true);
                lockedSprite.SetActive(false);
                mat.mainTexture = tex;
            }
        }
        else
        {
            if (UserPrefs.selectedBottom == index)
            {
                lockedSprite.SetActive(false);
                selectedSprite.SetActive(true);
                mat.mainTexture = tex;
            }
        }
    }

    public void ButtonClicked()
    {
        Debug.Log("Pressed: " + index + " cloth: " + clothType);
        // A visible lock icon means the item cannot be chosen yet, so the saved choice is left
        // unchanged.
        if (lockedSprite.activeInHierarchy)
        {
            pp.selectButton.SetActive(false);
            pp.unlockButton.SetActive(true);
            pp.SelectedCloth = this;
        }
        else
        {
            if (!pp)
            {
                pp = FindObjectOfType<PopUp>();
            }
            pp.selectButton.SetActive(true);
            pp.unlockButton.SetActive(false);

            if (clothType == Constants.ClothesType.Bottom)
            {
                // Clears the highlight on the previously saved item before the new index is
                // stored.
                pp.bottoms[UserPrefs.selectedBottom].GetComponent<ClothSelectedButton>().selectedSprite.SetActive(false);
            }
            else
            {
                // All top styles, including the two shirt types, share the tops array and
                // selectedTop.
                pp.tops[UserPrefs.selectedTop].GetComponent<ClothSelectedButton>().selectedSprite.SetActive(false);
            }

            mat.mainTexture = tex;

            switch (clothType)
            {
                case Constants.ClothesType.Bottom:
                    UserPrefs.selectedBottom = index;
                    UserPrefs.Save();
                    break;

                case Constants.ClothesType.Top:
                    UserPrefs.selectedTop = index;
                    // Top and the two shirt types all store selectedTop and differ only in the
                    // UserPrefs.top value they set: 2, 0 or 1.
                    UserPrefs.top = 2;
                    UserPrefs.Save();

                    break;

                case Constants.ClothesType.CheckedShirt:
                    UserPrefs.selectedTop = index;
                    UserPrefs.top = 0;
                    UserPrefs.Save();

                    break;

                case Constants.ClothesType.PinappleShirt:
                    UserPrefs.selectedTop = index;
                    UserPrefs.top = 1;
                    UserPrefs.Save();
                    break;
            }
            UserPrefs.Save();
            if (!momDress)
            {
                momDress = mommy.GetComponent<DressController>();
            }
            momDress.ChangeDress();
            
            // ChangingClothesBehavior sets this flag while the clothes-change state plays, so a
            // click during the animation does not queue another trigger.
            if (!Constants.isPlayingDressAnimation)
            {
                mommy.GetComponent<Animator>().SetTrigger("ChangeClothes");
            }
            selectedSprite.SetActive(true);
        }
    }

    public void UnlockedDress()
    {
        // Clearing the lock first makes ButtonClicked take the select path.
        lockedSprite.SetActive(false);
        selectedSprite.SetActive(true);
        ButtonClicked();
    }
}
