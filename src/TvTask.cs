/*
 * Toggles the TV image and its sound together. Sound plays only when enabled in UserPrefs and
 * stops whenever the image goes off. DisableTurnOnOffFeature untags the TV and disables its
 * collider.
 */
using UnityEngine;

public class TvTask : MonoBehaviour
{
    public GameObject TvImage;
    public void DisableTurnOnOffFeature()
    {
        gameObject.tag = "Untagged";
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    public void SwitchOnOrOff()
    {
        TvImage.SetActive(!TvImage.activeInHierarchy);
        if (TvImage.activeInHierarchy)
        {
            if (UserPrefs.isSound)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }
}
