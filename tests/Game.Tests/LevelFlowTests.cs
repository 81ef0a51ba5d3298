/*
 * Covers the game-wide flow: managers that survive a scene load, settings saved through
 * PlayerPrefs, a level walked to its end, and the two ways a task can fail. The reload checks wipe
 * PlayerPrefs and point persistentDataPath at DataFolder, so values can only come back from what
 * Save wrote.
 */
using UnityEngine;
using Xunit;

/// <summary>Start of the game and level flow.</summary>
public class LevelFlowTests : World
{
    [Fact]
    public void PersistentManagersSurviveASceneLoad()
    {
        Play(StartTasks());
        GameManager manager = SingeltonBase<GameManager>.Instance;
        Engine.LoadScene("MainMenu");
        Assert.Null(Object.FindObjectOfType<QuestSystem>());
        // The same GameManager is still there after MainMenu loads, while the gameplay QuestSystem
        // is gone.
        Assert.Same(manager, SingeltonBase<GameManager>.Instance);
        Assert.NotNull(Object.FindObjectOfType<SoundManager>());
        Assert.NotNull(Object.FindObjectOfType<GAManager>());
    }

    [Fact]
    public void SettingsRoundTripThroughPlayerPrefs()
    {
        UserPrefs.coins = 40;
        UserPrefs.isMusic = false;
        UserPrefs.playerUnlockArray[2] = true;
        UserPrefs.Save();
        UserPrefs.coins = 0;
        UserPrefs.isMusic = true;
        UserPrefs.playerUnlockArray[2] = false;
        // The in-memory values are reversed and PlayerPrefs is wiped before Load, so the values
        // asserted below can only come from the saved data.
        PlayerPrefs.DeleteAll();
        Application.persistentDataPath = DataFolder;
        UserPrefs.Load();
        Assert.Equal(40, UserPrefs.coins);
        Assert.False(UserPrefs.isMusic);
        Assert.True(UserPrefs.playerUnlockArray[2]);
    }

    [Fact]
    public void WalkingThroughBothTasksCompletesTheLevelAndUnlocksTheNext()
    {
        Play(StartTasks());
        Engine.SetAxis("Vertical", 1);
        // The second task's description is typed once.
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 20));
        Assert.Single(Object.FindObjectsOfType<MissionTypeWriterController>());
        Assert.True(RunUntil(() => Engine.Log.Contains("Level 29 complete"), 40));
        // Finishing the level raises the unlocked count to StartLevel + 2.
        Assert.Equal(Scenes.StartLevel + 2, UserPrefs.unlockedLevels);
        Assert.True(Object.FindObjectOfType<PlayerParticleSystem>().LevelComplete.activeSelf);
        PlayerPrefs.DeleteAll();
        Application.persistentDataPath = DataFolder;
        // After the wipe, the count still reads back, so it was written to the saved data and not
        // only held in memory.
        Assert.Equal(Scenes.StartLevel + 2, PlayerPrefs.GetInt("unlockedLevels"));
    }

    [Fact]
    public void AFailedLastTaskEndsInLevelFail()
    {
        Play(StartTasks()[1]);
        Engine.Run(1);
        // Failing the only, and so last, task must log a level failure and leave the unlocked
        // count at 1.
        Object.FindObjectOfType<QuestSystem>().TaskComplete(false);
        Engine.Run(5);
        Assert.Contains("Level 29 failed", Engine.Log);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
        Assert.Equal(1, UserPrefs.unlockedLevels);

        // A failed first task, with the task fail panel on, restarts with the one player it had.
        Play(StartTasks());
        QuestSystem quest = Object.FindObjectOfType<QuestSystem>();
        quest.ShowTaskFailPanel = true;
        quest.TaskComplete(false);
        Engine.Run(5);
        // With the fail panel on, restarting must bring the first task back without creating a
        // second player.
        quest.RestartCurrentTask();
        Engine.Run(1);
        Assert.Equal("GoToLake(Clone)", CurrentTask);
        Assert.Single(Object.FindObjectsOfType<PlayerController>());
    }
}
