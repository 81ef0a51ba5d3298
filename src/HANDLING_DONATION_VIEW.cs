using UnityEngine;

/// <summary>
/// Switches to the orphan-home view of the donation level when the player uses the orphan home:
/// change_scene hides the street view and shows the donation view.
/// </summary>
public class HANDLING_DONATION_VIEW : MonoBehaviour
{
    public GameObject currentView;
    public GameObject donationView;

    public void change_scene()
    {
        if (currentView)
        {
            currentView.SetActive(false);
        }
        if (donationView)
        {
            donationView.SetActive(true);
        }
    }
}
