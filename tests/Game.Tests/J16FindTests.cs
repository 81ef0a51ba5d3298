using UnityEngine;
using Xunit;

/// <summary>J16 find things.</summary>
public class J16FindTests : World
{
    [Fact]
    public void FindingTheBottleCompletesTheTaskOnceAndLightsTheCake()
    {
        QuestSystem.Task task = J06CarryTests.DropItemTask("bottle");
        GameObject bottle = task.TaskPrefab.transform.Find("bottle").gameObject;
        bottle.AddComponent<FindTask>();
        GameObject cake = Scenes.Child(task.TaskPrefab, "Cake");
        bottle.AddComponent<CheckBottles>().Cake = cake;
        cake.AddComponent<CheckCakePlate>().Glow = Scenes.Child(cake, "glow");
        J06CarryTests.PlayCarry(task, StartTasks()[1]);
        GameObject glow = GameObject.Find("Cake").transform.Find("glow").gameObject;
        Assert.False(glow.activeSelf);
        J06CarryTests.PickUp();
        Engine.Run(0.1f);
        Assert.True(glow.activeSelf);
        Assert.True(J14ReachTests.MovedOnOnce());
    }

    [Fact]
    public void TheFoundRemoteShowsTheTvAndTakenToItTurnsItOn()
    {
        QuestSystem.Task task = J06CarryTests.DropItemTask("Remote");
        GameObject remote = task.TaskPrefab.transform.Find("Remote").gameObject;
        remote.GetComponent<DropTask>().enabled = false;
        GameObject tv = task.TaskPrefab.transform.Find("DropPlace").gameObject;
        var find = task.TaskPrefab.AddComponent<FindRemote>();
        find.TV = tv;
        find.Target = remote;
        find.TVScreen = Scenes.Child(tv, "Screen");
        find.TVScreen.SetActive(false);
        tv.SetActive(false);
        J06CarryTests.PlayCarry(task, StartTasks()[1]);
        GameObject screen = Object.FindObjectOfType<FindRemote>().TVScreen;
        J06CarryTests.PickUp();
        Assert.NotNull(GameObject.Find("DropPlace"));
        Assert.False(screen.activeSelf);
        J06CarryTests.DropAtPlace();
        Assert.True(screen.activeSelf);
        Assert.True(J14ReachTests.MovedOnOnce());
        Assert.Empty(Engine.Errors);
    }
}
