/*
 * UI handlers for the car. They toggle forward and reverse with an F or R label, pause through the
 * shared MenuManager and exit the car in use. Disabling the UI releases the virtual Vertical and
 * Horizontal axes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class CarDriveUI : MonoBehaviour {

    public Text text;
    /// <summary>
    /// Static, so the direction persists across instances: 1 is forward and -1 is reverse.
    /// </summary>
    public static int driveDirection = 1;

    public static MenuManager menuManager;

    private void OnDisable()
    {
        CrossPlatformInputManager.SetButtonUp("Vertical");
        CrossPlatformInputManager.SetButtonUp("Horizontal");
    }

    public void ToggleDrive(int direction = 0)
    {
        if (!text)
            return;

        // 0 flips the direction, so 1 becomes -1; any other value is stored as given, and its sign
        // picks the label.
        if (direction == 0)
        {
            driveDirection = driveDirection * -1;

        }
        else
        {
            driveDirection = direction;
        }

        if (driveDirection > 0)
        {
            text.text = "F";
        }
        else
        {
            text.text = "R";
        }
    }

    public void PauseGame() {

        menuManager.OnButtonPress("Pause");
    }

    public void ExitFromCar()
    {
        UserPrefs.CurrentCarInPlayerUse.OnExitFromCar();
    }

}
