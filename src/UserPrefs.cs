using UnityEngine;

/// <summary>
/// The player's settings and progress: loaded from PlayerPrefs by the GameManager when the game
/// starts, and written back by Save().
/// </summary>
public static class UserPrefs
{
    public const int LevelCount = 30;

    public static int coins;
    /// <summary>
    /// How many levels are unlocked; level 0 always is.
    /// </summary>
    public static int unlockedLevels = 1;
    /// <summary>
    /// 1-based level number played for each selected level.
    /// </summary>
    public static int[] LevelOrder = new int[LevelCount];
    public static bool[] playerUnlockArray = new bool[4];
    public static int currentPlayer;
    public static bool isSound = true;
    public static bool isMusic = true;
    public static int top = 2;
    public static int selectedTop;
    public static int selectedBottom;
    public static bool isDug;
    public static int watered;
    public static bool willGrowPlants;
    public static int restartedCarPuzzle;
    /// <summary>
    /// The car the player sits in; kept only while the game runs.
    /// </summary>
    public static SitInsideCar CurrentCarInPlayerUse;

    public static void Load()
    {
        coins = PlayerPrefs.GetInt("coins", 0);
        unlockedLevels = PlayerPrefs.GetInt("unlockedLevels", 1);
        for (int i = 0; i < LevelOrder.Length; i++)
        {
            LevelOrder[i] = PlayerPrefs.GetInt("LevelOrder" + i, i + 1);
        }
        for (int i = 0; i < playerUnlockArray.Length; i++)
        {
            // The first player is always unlocked.
            playerUnlockArray[i] = PlayerPrefs.GetInt("playerUnlock" + i, i == 0 ? 1 : 0) == 1;
        }
        currentPlayer = PlayerPrefs.GetInt("currentPlayer", 0);
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        isMusic = PlayerPrefs.GetInt("isMusic", 1) == 1;
        top = PlayerPrefs.GetInt("top", 2);
        selectedTop = PlayerPrefs.GetInt("selectedTop", 0);
        selectedBottom = PlayerPrefs.GetInt("selectedBottom", 0);
        isDug = PlayerPrefs.GetInt("isDug", 0) == 1;
        watered = PlayerPrefs.GetInt("watered", 0);
        willGrowPlants = PlayerPrefs.GetInt("willGrowPlants", 0) == 1;
        restartedCarPuzzle = PlayerPrefs.GetInt("restartedCarPuzzle", 0);
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("unlockedLevels", unlockedLevels);
        for (int i = 0; i < LevelOrder.Length; i++)
        {
            PlayerPrefs.SetInt("LevelOrder" + i, LevelOrder[i]);
        }
        for (int i = 0; i < playerUnlockArray.Length; i++)
        {
            PlayerPrefs.SetInt("playerUnlock" + i, playerUnlockArray[i] ? 1 : 0);
        }
        PlayerPrefs.SetInt("currentPlayer", currentPlayer);
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetInt("top", top);
        PlayerPrefs.SetInt("selectedTop", selectedTop);
        PlayerPrefs.SetInt("selectedBottom", selectedBottom);
        PlayerPrefs.SetInt("isDug", isDug ? 1 : 0);
        PlayerPrefs.SetInt("watered", watered);
        PlayerPrefs.SetInt("willGrowPlants", willGrowPlants ? 1 : 0);
        PlayerPrefs.SetInt("restartedCarPuzzle", restartedCarPuzzle);
        PlayerPrefs.Save();
    }
}
