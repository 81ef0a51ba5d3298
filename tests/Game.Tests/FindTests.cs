/*
 * Plays two find tasks built on the drop-item task and checks that each one shows its result and
 * moves the quest on exactly once. In the bottle test, FindTask, CheckBottles and CheckCakePlate
 * are wired before play, and the cake's glow must turn on after the pick-up. In the remote test,
 * the remote's own DropTask is switched off so only FindRemote reacts. The TV starts hidden, and
 * the pick-up must show it before the drop turns the screen on.
 */
using UnityEngine;
using Xunit;

/// <summary>Find things.</summary>
public class FindTests : World
{
    [Fact]
    public void FindingTheBottleCompletesTheTaskOnceAndLightsTheCake()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("bottle");
        GameObject bottle = task.TaskPrefab.transform.Find("bottle").gameObject;
        bottle.AddComponent<FindTask>();
        GameObject cake = Scenes.Child(task.TaskPrefab, "Cake");
        bottle.AddComponent<CheckBottles>().Cake = cake;
        cake.AddComponent<CheckCakePlate>().Glow = Scenes.Child(cake, "glow");
        CarryTests.PlayCarry(task, StartTasks()[1]);
        // The glow is looked up again by name because the quest plays a clone of the task prefab,
        // and the references set above belong to the prefab.
        GameObject glow = GameObject.Find("Cake").transform.Find("glow").gameObject;
        Assert.False(glow.activeSelf);
        CarryTests.PickUp();
        Engine.Run(0.1f);
        Assert.True(glow.activeSelf);
        Assert.True(ReachTests.MovedOnOnce());
    }

    [Fact]
    public void TheFoundRemoteShowsTheTvAndTakenToItTurnsItOn()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("Remote");
        GameObject remote = task.TaskPrefab.transform.Find("Remote").gameObject;
        remote.GetComponent<DropTask>().enabled = false;
        GameObject tv = task.TaskPrefab.transform.Find("DropPlace").gameObject;
        var find = task.TaskPrefab.AddComponent<FindRemote>();
        find.TV = tv;
        find.Target = remote;
        find.TVScreen = Scenes.Child(tv, "Screen");
        find.TVScreen.SetActive(false);
        tv.SetActive(false);
        CarryTests.PlayCarry(task, StartTasks()[1]);
        // The screen is taken from the live FindRemote for the same reason: only the clone's
        // objects change during play.
        GameObject screen = Object.FindObjectOfType<FindRemote>().TVScreen;
        CarryTests.PickUp();
        Assert.NotNull(GameObject.Find("DropPlace"));
        Assert.False(screen.activeSelf);
        CarryTests.DropAtPlace();
        Assert.True(screen.activeSelf);
        Assert.True(ReachTests.MovedOnOnce());
        Assert.Empty(Engine.Errors);
    }
}
