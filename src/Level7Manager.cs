using UnityEngine;

/// <summary>
/// Level 7 after the water is boiled: using a door gets the player into the car to drive. While a
/// BoilWater is in the scene, MenuItemInteraction sends a "Door" use here instead of its own
/// DoorOpener branch.
/// </summary>
public class Level7Manager : MonoBehaviour
{
    public bool carDriveEnabled;

    /// <summary>
    /// Opens the used door with the sit-in-car flag set, as the DoorOpener branch of the Use button
    /// does, so SitInsideCar seats the player and brings up the driving UI. Getting in ends the
    /// walk-to-the-car step; the drive itself ends elsewhere.
    /// </summary>
    public void EnableCarDrive()
    {
        if (carDriveEnabled)
        {
            return;
        }

        DoorOpener door = FindObjectOfType<InteractionManager>().ToUse.GetComponent<DoorOpener>();
        if (door)
        {
            carDriveEnabled = true;
            SitInsideCar.wantToSitInCar = true;
            door.Open();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.UseButton, false);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }
}
