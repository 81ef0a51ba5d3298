/*
 * Runs level controllers through the gameplay scene: each test builds a task prefab, points the
 * controller's fields at spots along the player's path, then walks, taps buttons or carries items
 * until the task is done. The theory plays one step task before the start's second task, counting
 * taps on Use, Attack and OK until the log reports "Level 29 complete". The facts cover the trunk
 * and spare tyre, the Level 1 door and the Level 7 car door. Most tests also assert that the
 * engine logged no errors.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The level controllers that the end points and the action buttons call (with TriggerDialog).</summary>
public class LevelControllerTests : World
{
    /// <summary>A task whose controller sits on the prefab, reached at a point on the player's way: an end
    /// point run into, or an object used. The player walks on, pressing whatever button shows, and
    /// the level ends at the tennis court after it.</summary>
    [Theory]
    [InlineData(typeof(level10_Police), "EndPoint", false)]
    [InlineData(typeof(Level10_TheifCaught), "police_man", false)]
    [InlineData(typeof(Level14_Gym), "Level14_ReachGym/Door", false)]
    [InlineData(typeof(Level9_Robbery), "EndPoint", false)]
    [InlineData(typeof(Level7_PoliceReport), "police man", true)]
    [InlineData(typeof(Level8Controller_New), "Neighbour", true)]
    [InlineData(typeof(Level6Manager), "SnowPile", true)]
    [InlineData(typeof(Level14_Gym), "Excercise_Pushups", true)]
    [InlineData(typeof(level8_Jogging), "david", true)]
    public void EachControllerDoesItsStepAndTheLevelGoesOn(Type controller, string point, bool used)
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("Step");
        GameObject prefab = task.TaskPrefab;
        Component step = prefab.AddComponent(controller);
        // For a point such as "Level14_ReachGym/Door", the part before the slash becomes a child
        // prefab, and the spot is named by the last part and placed under it.
        if (point.Contains("/")) prefab = Scenes.Child(prefab, point.Split('/')[0]);
        GameObject at = PersuadeTests.UseItem(prefab, point.Split('/')[point.Split('/').Length - 1], 5);
        if (!used)
        {
            // An end point loses its tag and gets EndPointReached_Level8, so it is reached by
            // walking into it, and the expected tap count is zero.
            at.tag = "Untagged";
            at.AddComponent<EndPointReached_Level8>();
        }
        // Controllers that need scene objects get them here: the robber, the neighbour list
        // holding the spot, and the snowman.
        if (step is Level9_Robbery) ((Level9_Robbery)step).robber = Scenes.Child(task.TaskPrefab, "Robber");
        if (step is Level8Controller_New) ((Level8Controller_New)step).neighbours = new[] { at };
        if (step is Level6Manager) ((Level6Manager)step).snowman = Scenes.Child(task.TaskPrefab, "Snowman").transform;
        if (step is Level14_Gym && used)
        {
            // The instructor's talk comes first and brings out the exercise spot.
            var trainer = PersuadeTests.UseItem(prefab, "Instructor", 2).AddComponent<TriggerDialog>();
            trainer.cam = Scenes.Child(prefab, "GymCam").transform;
            trainer.player = trainer.transform;
            trainer.gym = new[] { at };
            at.SetActive(false);
        }
        // For jogging, the spot is david, and the end point is a separate Park trigger further on
        // at z 10.
        if (step is level8_Jogging)
        {
            ((level8_Jogging)step).david = at;
            GameObject end = Scenes.Child(task.TaskPrefab, "Park");
            end.transform.position = new Vector3(0, 0.5f, 10);
            end.AddComponent<BoxCollider>().isTrigger = true;
            end.AddComponent<EndPointReached_Level8>();
            ((level8_Jogging)step).points = new[] { end };
        }
        Play(task, StartTasks()[1]);
        // The axis stays held for the whole run, so the player keeps moving forward between taps.
        Engine.SetAxis("Vertical", 1);
        int taps = 0;
        Assert.True(RunUntil(() =>
        {
            // The || stops at the first button tapped, so each frame adds at most one tap.
            if (Scenes.Tap("use") || Scenes.Tap("attack") || Scenes.Tap("OkButton")) taps++;
            return Engine.Log.Contains("Level 29 complete");
        }, 60));
        // Being past z 18 shows the player walked well beyond the step's spot at z 5 or 10.
        Assert.True(Player.transform.position.z > 18);
        // Expected taps per case: Robbery 3, Level6Manager 6, Level14_Gym with the instructor 2
        // (talk, then exercise), any other used spot 1, and any end point 0.
        Assert.Equal(step is Level9_Robbery ? 3 : step is Level6Manager ? 6 : step is Level14_Gym && used ? 2 : used ? 1 : 0, taps);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTrunkOpensWithUseAndTheTyreOnItsPlaceEndsTheTaskOnce()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("Sparetyre");
        var fix = task.TaskPrefab.AddComponent<Level6_FixCar>();
        fix.trunkLid = PersuadeTests.UseItem(task.TaskPrefab, "Trunk", 1.5f).transform;
        fix.trunkOpenAngles = new Vector3(-60, 0, 0);
        fix.tyres = new[] { task.TaskPrefab.transform.Find("Sparetyre").GetComponent<DropTask>() };
        CarryTests.PlayCarry(task, StartTasks()[1]);
        PersuadeTests.WalkAndUse();
        // Use turns the lid by -60 degrees about x, which Unity reports as 300 in its local Euler
        // angles.
        Assert.Equal(new Vector3(300, 0, 0), GameObject.Find("Trunk").transform.localEulerAngles);
        CarryTests.PickUp();
        CarryTests.DropAtPlace();
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 10));
        // Three more seconds on the tennis court task show that the tyre does not complete the
        // task again.
        Engine.Run(3);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
        Assert.Empty(Engine.Errors);
    }
    /// <summary>Level 1: Use on the glowing door opens it (the glow alone would take the Use).</summary>
    [Fact]
    public void InLevelOneUseOpensTheGlowingDoorOnce()
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("Level1");
        task.TaskPrefab.AddComponent<Level1Manager>();
        Play(task, StartTasks()[1]);
        // The door is built after Play, so it is part of the running scene, and it opens only on a
        // manual Use.
        DoorOpener door = DoorTests.Door(DoorOpener.DoorOpenType.Slide, DoorOpener.DoorOpenCondition.Manual);
        door.name = "DoorOpener";
        door.tag = "UseItem";
        Scenes.Child(door.gameObject, "glow");
        var heard = DoorTests.DoorEvents(() => { PersuadeTests.WalkAndUse(); Engine.Run(1.5f); });
        Assert.Equal(door.transform.Find("Open").position, door.transform.Find("Main_Door").position);
        // Exactly one door event shows the door opened once.
        Assert.Single(heard);
        Assert.Null(GameObject.Find("glow"));
    }

    /// <summary>Level 7: with the water on the stove, Use on the car door seats the player to drive,
    /// once.</summary>
    [Fact]
    public void InLevelSevenTheCarDoorSeatsThePlayer()
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("Level7");
        task.TaskPrefab.AddComponent<BoilWater>();
        task.TaskPrefab.AddComponent<Level7Manager>();
        CarTests.GetIn(CarTests.CarScene(task, StartTasks()[1]));
        // Getting into the car must leave the manager's carDriveEnabled set.
        Assert.True(UnityEngine.Object.FindObjectOfType<Level7Manager>().carDriveEnabled);
        Assert.Empty(Engine.Errors);
    }
}
