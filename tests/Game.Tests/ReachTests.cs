/*
 * Drives reach-a-place tasks: the player walks forward along z into a target, and each test checks
 * that the task moves on to the tennis-court task exactly once and that the level does not also
 * end. WalkUntilMovedOn holds the Vertical axis until the player is 1.5 past the point, releases
 * it, then waits up to 6 seconds for the task change. It then calls MovedOnOnce, which runs 4 more
 * seconds so that a second completion would have time to show in the current task or the log.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Reach a place.</summary>
public class ReachTests : World
{
    /// <summary>The task moved on to the tennis court, once: the level did not end too.</summary>
    internal static bool MovedOnOnce()
    {
        Engine.Run(4);
        // Both conditions are checked after the extra run: the tennis-court clone still being
        // current and the level-complete line being absent together rule out a double advance.
        return CurrentTask == "GoToTennisCourt(Clone)" && !Engine.Log.Contains("Level 29 complete");
    }

    /// <summary>Walks forward past the place (z), stops, and waits for the tennis court task.</summary>
    static bool WalkUntilMovedOn(float z)
    {
        Engine.SetAxis("Vertical", 1);
        // The walk's own result is not checked; a walk that stops short shows up later as the task
        // not moving on.
        RunUntil(() => Player.transform.position.z > z + 1.5f, 15);
        Engine.SetAxis("Vertical", 0);
        // The && short-circuits, so MovedOnOnce and its extra 4 seconds run only when the task did
        // move on within the wait.
        return RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 6) && MovedOnOnce();
    }

    [Theory]
    [InlineData("Police", typeof(level10_Police), "EndPoint")]
    [InlineData("Thief", typeof(Level10_TheifCaught), "police_man")]
    [InlineData("Level14_ReachGym", null, "EndPoint")]
    public void AnEndPointReachesItsLevelControllerAndTheTaskMovesOnOnce(string level, System.Type controller, string point)
    {
        // Every case uses the same task with its target at z 6; only the controller added and the
        // name given to the Target child differ.
        QuestSystem.Task task = Scenes.Task(level, "Get there.", new Vector3(0, 0, 6), typeof(EndPointReached_Level8));
        if (controller != null) task.TaskPrefab.AddComponent(controller);
        task.TaskPrefab.transform.Find("Target").name = point;
        Play(task, StartTasks()[1]);
        if (controller == null) // a point of the scene itself (no parent) on the way: walked through, no harm
        {
            // The gate at z 3 lies before the target at z 6 on the walking line, so the player
            // passes through it first.
            var gate = new GameObject("Gate").AddComponent<BoxCollider>();
            gate.isTrigger = true;
            gate.transform.position = new Vector3(0, 0, 3);
            gate.gameObject.AddComponent<EndPointReached_Level8>();
        }
        Assert.True(WalkUntilMovedOn(6));
        // After the move-on the player must not be left busy.
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheShopEndsTheTaskOnlyWhenTheWifeFollows(bool askWife)
    {
        // endTaskOnEnter is set on the shop target, yet the theory expects the task to move on
        // only when the wife was asked.
        QuestSystem.Task task = Scenes.Task("GoToShop", "Go to the shop with your wife.", new Vector3(0, 0, 12), typeof(PlayerReachedShop));
        task.TaskPrefab.transform.Find("Target").GetComponent<PlayerReachedShop>().endTaskOnEnter = true;
        GameObject wife = Scenes.Child(task.TaskPrefab, "TennisMom");
        wife.tag = "UseItem";
        // At x 0 the wife stands on the walking line, so the use button shows for her; with
        // askWife false nobody taps use, and she stands off the line at x 4.
        wife.transform.position = new Vector3(askWife ? 0 : 4, 0.5f, 4);
        wife.AddComponent<BoxCollider>().isTrigger = true;
        wife.AddComponent<Animator>();
        wife.AddComponent<NavMeshAgent>();
        wife.AddComponent<MomFollow>();
        Play(task, StartTasks()[1]);
        // Play works on a clone of the prefab, so the wife in the scene is looked up again by
        // name.
        wife = GameObject.Find("TennisMom");
        Scenes.Child(Player, "GirlFollowPoint").transform.localPosition = new Vector3(1, 0, -1);
        if (askWife)
        {
            Engine.SetAxis("Vertical", 1);
            Assert.True(RunUntil(() => Scenes.Tap("use"), 5));
            Engine.SetAxis("Vertical", 0);
            // The 7 seconds give the wife time to start following before the walk to the shop.
            Engine.Run(7);
        }
        // Without the wife the shop still logs its line, but WalkUntilMovedOn must return false
        // because the task does not move on.
        Assert.Equal(askWife, WalkUntilMovedOn(12));
        // With the wife, she must end the walk within 3 of the player.
        if (!askWife) Assert.Contains("Reached Shop!!!", Engine.Log);
        else Assert.True(Vector3.Distance(Player.transform.position, wife.transform.position) < 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TouchedPickupsAndEffectsAreRemovedAndTheLevelEndTriggerWakesItsNpc()
    {
        QuestSystem.Task task = Scenes.Task("Road", "Go.", new Vector3(0, 0, 12), typeof(LevelEndTigger));
        var npc = Scenes.Child(task.TaskPrefab, "Kid").AddComponent<NPCFollow>();
        task.TaskPrefab.transform.Find("Target").GetComponent<LevelEndTigger>().npc = npc;
        foreach (System.Type type in new[] { typeof(ObjectDestroyOnTrigger), typeof(OnCollisionEffectDestroy) })
        {
            GameObject thing = Scenes.Child(task.TaskPrefab, type.Name);
            // The pickup sits at z 3 and the effect at z 6, both on the walking line before the
            // target at z 12.
            thing.transform.position = new Vector3(0, 0.5f, type == typeof(ObjectDestroyOnTrigger) ? 3 : 6);
            thing.AddComponent<SphereCollider>().isTrigger = true;
            thing.AddComponent(type);
        }
        Play(task, StartTasks()[1]);
        NPCFollow kid = Object.FindObjectOfType<NPCFollow>();
        // The effect is checked before the walk, so its absence afterwards shows that touching it
        // removed it.
        Assert.NotNull(GameObject.Find("OnCollisionEffectDestroy"));
        Assert.True(WalkUntilMovedOn(12));
        Assert.Null(GameObject.Find("ObjectDestroyOnTrigger"));
        Assert.Null(GameObject.Find("OnCollisionEffectDestroy"));
        // The level-end trigger is expected to set BusCheck on the NPC it was given.
        Assert.True(kid.BusCheck);
    }
}
