using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent manager: loads the player's progress when the game starts, saves the next level when
/// one is won, shows the level result and loads scenes.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    public enum SoundState
    {
        ADDSODASOUND,
        BABYCRYING,
        BABYCRYINGSOUND,
        BABYGIGGLE,
        BABYLAUGH,
        BABYTALK,
        BIRD,
        BOYHAPPY,
        BUBBLESOUND,
        BUGSPRAYSOUND,
        BUSENGINESOUND,
        BUSHORNSOUND,
        BUTTONCLICKSOUND,
        CARDOOR,
        CARENGINE,
        CARHORN,
        CARSTART,
        CLICK,
        CUPBOARDCLOSE,
        DANCEMUSIC,
        DOOR_OPENING_SOUND,
        DRESSCHANGE,
        FISHINGREELSOUND,
        GOLFHITSOUND,
        GRILL,
        GUITAR1,
        GUITAR2,
        GUITAR3,
        GUITAR4,
        GUITAR5,
        GUITAR6,
        GUITAR7,
        LEVELCOMPLETIONSOUND,
        PICKUPITEMSOUND,
        PLAYERRUNSOUND,
        PUPPY,
        PUZZLEGAMESOUND,
        ROTATEANTENNA,
        SOLARSYSTEMSOUND,
        TennisHitSound,
        THROWWATER,
        TOY,
        TVOFF,
        TVPLAYING,
        TYRESQUEALING,
        WATERLEAK
    }

    public bool isGamePaused;
    /// <summary>
    /// Result panels, shown by LevelComplete and LevelFail when set in the Inspector.
    /// </summary>
    public GameObject levelCompletePanel;
    public GameObject levelFailPanel;

    public override void Awake()
    {
        base.Awake();
        if (SingeltonBase<GameManager>.Instance == this)
        {
            UserPrefs.Load();
        }
    }

    /// <summary>
    /// Unlocks the level after the one won and saves the progress.
    /// </summary>
    public void SaveNextLevel(int level)
    {
        if (UserPrefs.unlockedLevels < level + 2)
        {
            UserPrefs.unlockedLevels = Mathf.Min(level + 2, UserPrefs.LevelCount);
        }
        UserPrefs.Save();
    }

    public void LevelComplete()
    {
        Debug.Log("Level " + (Constants.selectedLevel + 1) + " complete");
        if (levelCompletePanel)
        {
            levelCompletePanel.SetActive(true);
        }
    }

    public void LevelFail()
    {
        Debug.Log("Level " + (Constants.selectedLevel + 1) + " failed");
        if (levelFailPanel)
        {
            levelFailPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Loads a scene by build index: 1 is the main menu and 2 the gameplay scene.
    /// </summary>
    public void LoadLoadingScreen(int sceneIndex)
    {
        Time.timeScale = 1;
        isGamePaused = false;
        SceneManager.LoadScene(sceneIndex);
    }
}
