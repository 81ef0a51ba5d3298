using UnityEngine;

/// <summary>
/// The in-game menu's button handler, keyed by button name. "Pause" pauses the game and, pressed
/// again, resumes it: GameManager.isGamePaused and Time.timeScale follow each other.
/// </summary>
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Shown while the game is paused; optional.
    /// </summary>
    public GameObject pausePanel;

    void Awake()
    {
        // CarDriveUI reaches the menu through its static field, which nothing else fills.
        CarDriveUI.menuManager = this;
    }

    void OnDestroy()
    {
        if (CarDriveUI.menuManager == this)
        {
            CarDriveUI.menuManager = null;
        }
    }

    public void OnButtonPress(string buttonName)
    {
        switch (buttonName)
        {
            case "Pause":
                SetPaused(!SingeltonBase<GameManager>.Instance.isGamePaused);
                break;
        }
    }

    void SetPaused(bool paused)
    {
        SingeltonBase<GameManager>.Instance.isGamePaused = paused;
        Time.timeScale = paused ? 0f : 1f;
        if (pausePanel)
        {
            pausePanel.SetActive(paused);
        }
    }
}
