using UnityEngine;
using Xunit;

/// <summary>J26-J31 home tasks: baby care, lunch, laundry, TV, cleaning, painting.</summary>
public class J26J31HomeTasksTests : World
{
    /// <summary>A task prefab whose target is at z; the job's objects are added to it.</summary>
    static QuestSystem.Task HomeTask(string name, float z)
    {
        GameObject prefab = Engine.Prefab(name);
        Scenes.Child(prefab, "Target").transform.position = new Vector3(0, 0, z);
        Scenes.Child(prefab, "CamPosition1").transform.position = new Vector3(0, 5, z - 5);
        prefab.AddComponent<LevelTargets>().targets = new[] { prefab.transform.Find("Target") };
        return new QuestSystem.Task { TaskPrefab = prefab, TaskText = name, CamPosition = new System.Collections.Generic.List<Transform>() };
    }

    /// <summary>A trigger at z under the parent, with the given tag and the job's component.</summary>
    static T Place<T>(GameObject parent, string name, string tag, float z) where T : Component
    {
        GameObject go = Scenes.Child(parent, name);
        go.tag = tag;
        go.transform.position = new Vector3(0, 0.5f, z);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    /// <summary>Walks forward until the on-screen button shows, stops and taps it.</summary>
    static bool WalkAndTap(string button, float axis = 1)
    {
        Engine.SetAxis("Vertical", axis);
        bool shown = RunUntil(() => GameObject.Find(button) != null, 15);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(0.2f);
        return shown && Scenes.Tap(button);
    }

    static QuestSystem Quest { get { return Object.FindObjectOfType<QuestSystem>(); } }

    /// <summary>The task completed once: the next (last) task runs and the level is not complete.</summary>
    static void AssertNextTaskOnce(string next = "GoToTennisCourt(Clone)")
    {
        Assert.True(RunUntil(() => Quest.currentTask.name == next, 15));
        Engine.Run(4);
        Assert.Equal(next, Quest.currentTask.name);
        Assert.False(Quest.isMissionCompleted);
        Assert.Empty(Engine.Errors);
    }

    static string DialogText { get { return Object.FindObjectOfType<TutorialManager>().Dialog_Text.text; } }

    /// <summary>J29: Use on the sofa with the TV off only reminds to switch it on; Use on the TV
    /// switches it on, and then Use on the sofa sits down to watch.</summary>
    [Fact]
    public void WatchingTvNeedsTheTvSwitchedOn()
    {
        QuestSystem.Task task = HomeTask("WatchTv", 3);
        WatchTask sofa = Place<WatchTask>(task.TaskPrefab, "Sofa", "UseItem", 3);
        sofa.finalposition = Scenes.Child(sofa.gameObject, "Seat").transform;
        sofa.finalposition.localPosition = new Vector3(0, 0, -1);
        TvTask tv = Place<TvTask>(task.TaskPrefab, "TV", "UseItem", 6);
        tv.gameObject.AddComponent<AudioSource>();
        tv.TvImage = Scenes.Child(tv.gameObject, "Screen");
        tv.TvImage.SetActive(false);
        Play(task, StartTasks()[1]);
        Assert.True(WalkAndTap("use"));
        Assert.Equal("Switch on Tv", DialogText);
        Assert.True(WalkAndTap("use"));
        Assert.True(GameObject.Find("Screen") != null);
        Assert.True(WalkAndTap("use", -1));
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 0.5f, 2), Player.transform.position);
        Assert.Equal("sit", Engine.AnimatorState(Player.GetComponent<Animator>()));
        AssertNextTaskOnce();
    }

    /// <summary>J29: a TV playing when the task starts is switched off with Use.</summary>
    [Fact]
    public void SwitchingOffThePlayingTvCompletesTheTask()
    {
        QuestSystem.Task task = HomeTask("TvOff", 3);
        TVTurnOn tv = Place<TVTurnOn>(task.TaskPrefab, "TV", "UseItem", 3);
        tv.screen = Scenes.Child(tv.gameObject, "Screen");
        tv.screen.SetActive(false);
        Play(task, StartTasks()[1]);
        Assert.True(GameObject.Find("Screen") != null);
        Assert.True(WalkAndTap("use"));
        Assert.Null(GameObject.Find("Screen"));
        AssertNextTaskOnce();
    }
}
