using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world for each test: empty scene, new time, its own PlayerPrefs folder.</summary>
public abstract class World : IDisposable
{
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        Engine.Reset();
        Engine.Echo = false;
        Application.persistentDataPath = DataFolder;
        Constants.selectedLevel = Scenes.StartLevel;
        Constants.newLevelOrder = 0;
        UserPrefs.Load();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(DataFolder, true);
    }

    /// <summary>The start's level: go to the lake, then to the tennis court.</summary>
    protected static QuestSystem.Task[] StartTasks() { return Scenes.StartTasks(); }

    /// <summary>Boots the managers and loads the gameplay scene with these tasks.</summary>
    protected static void Play(params QuestSystem.Task[] tasks)
    {
        Scenes.RegisterGameplay(tasks);
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }

    protected static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

    protected static string CurrentTask { get { return UnityEngine.Object.FindObjectOfType<QuestSystem>().currentTask.name; } }

    /// <summary>The task moved on to the tennis court within the given time and stays there: once,
    /// with the level going on and no error.</summary>
    protected static void AssertMovedOnOnce(float seconds = 10)
    {
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", seconds));
        Engine.Run(4);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
        Assert.False(UnityEngine.Object.FindObjectOfType<QuestSystem>().isMissionCompleted);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Runs frames until the condition holds, for at most the given game time.</summary>
    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            if (done()) return true;
            Engine.Step(1f / 30f);
        }
        return done();
    }
}
