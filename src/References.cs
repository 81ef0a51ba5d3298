using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide registry of the gameplay scene's UI widgets, cameras and objects, set in the
/// Inspector, with helpers that show or hide the HUD buttons and the minimap.
/// </summary>
public class References : SingletonForScripts<References>
{
    [Header("Players")]
    /// <summary>
    /// In the order Dad, Mom, Boy, Girl.
    /// </summary>
    public GameObject[] players;
    public Transform[] playerPositions;
    public GameObject familyManager;

    [Header("Cameras")]
    public GameObject mainCam;
    public GameObject carCam;

    [Header("HUD")]
    public GameObject GamePlayUI;
    /// <summary>
    /// One button for each ButtonType, in the enum's order.
    /// </summary>
    public GameObject[] buttons;
    public GameObject miniMap;
    public CanvasGroup fadePanel;
    public GameObject runButton;
    public Sprite runSprite;
    public Sprite walkSprite;
    public GameObject CT2;
    public StepTutorial st;
    public CanvasGroup bottomObjectiveBar;

    [Header("Car")]
    public GameObject CarUI;
    public GameObject ExitFromCarButton;
    public GameObject CarEnterButton;
    public GameObject hornBtn;
    public GameObject exitBtn;
    public GameObject dadCar;

    [Header("Level objects")]
    public GameObject SoundForBaby;
    public GameObject DoorToOpen;
    public bool CheckBasket;
    public bool CheckBasket2;
    public Image SignalFillImage;
    public GameObject AntennaUI;
    public GameObject AntennaTutorial;
    public GameObject DigitalClockSprite;
    public Text DigitalTimer;
    public GameObject shovelFill;
    public Image TimerImage;
    public GameObject emptyBar;
    public GameObject insects;
    public GameObject insectsFill;
    public GameObject fire;
    public GameObject fireFill;
    public GameObject Timer_Digital;

    public void ShowHideButton(ButtonType type, bool show)
    {
        int index = (int)type;
        if (index < buttons.Length && buttons[index])
        {
            buttons[index].SetActive(show);
        }
    }

    public void ShoHideMiniMap(bool show)
    {
        if (miniMap)
        {
            miniMap.SetActive(show);
        }
    }

    /// <summary>
    /// Fades the screen from black, over half a second.
    /// </summary>
    public IEnumerator FadeIn()
    {
        fadePanel.alpha = 1f;
        while (fadePanel.alpha > 0f)
        {
            fadePanel.alpha = Mathf.Max(0f, fadePanel.alpha - Time.deltaTime * 2f);
            yield return null;
        }
    }
}
