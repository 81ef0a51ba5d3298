/*
 * Plays the Level 4 garden tasks and cutscenes on hand-built prefabs and checks that each ends its
 * task once and leaves the player free. The digging test strokes a soil patch until the shovel bar
 * is full. Dad builds the hidden helper and his trigger points, which the seeds, watering and
 * garden-can tests share. DadWalksThePoints attaches the ending behaviour to his animator state
 * and checks that the task only moves on after the last point. The watering test then resets the
 * engine and reloads the saved prefs, to check that the next visit shows the garden grown.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Level 4 garden: digging with the shovel (Level4_Planting, CleanSnow, CleanerTool); watering
/// (Level4_Watering, WateringPlantingTrigger_Level4, PlantingWateringEnding_Level4), saved and shown on the
/// next visit (Env_AreaDigged); the cutscenes (Level4_Story, Level4_CarTyreBurst, Level4_PlantsGrowing).</summary>
public class GardenTests : World
{
    /// <summary>Strokes made standing on the patch (Use shows again after each) fill the bar at half the
    /// soil dug; then Use is hidden, and a stroke after that ends the task once.</summary>
    [Fact]
    public void DiggingFillsTheBarAndEndsTheTaskOnce()
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("Digging");
        CleanerTool tool = SnowTests.Patch(Scenes.Child(task.TaskPrefab, "Soil"), 32);
        // A large brush compared with the patch keeps the number of strokes small; the loop below
        // stops at 30 strokes either way.
        tool.brushSize = new Vector2(16, 16);
        task.TaskPrefab.AddComponent<Level4_Planting>().cleanTool = tool;
        Play(task, StartTasks()[1]);
        var refs = Object.FindObjectOfType<References>();
        // The shovel bar and clock are attached to the live References after Play, because the HUD
        // comes from the loaded scene and not from the task prefab.
        refs.shovelFill = Scenes.Child(refs.GamePlayUI, "ShovelFill");
        Image bar = refs.shovelFill.AddComponent<Image>();
        refs.DigitalClockSprite = Scenes.Child(refs.GamePlayUI, "Clock");
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Player.transform.position.z > 6, 15));
        Engine.SetAxis("Vertical", 0);
        // One more step after letting go of the axis lets the player stop before the standing
        // position is recorded.
        Engine.Step();
        Vector3 standing = Player.transform.position;
        int strokes = 0;
        do
        {
            Assert.True(Scenes.Tap("use"));
            Engine.Step(0.1f);
            Assert.Equal("Shovel", Engine.AnimatorState(Player.GetComponent<Animator>()));
            // EndShovel is sent by message to finish each stroke; the Use button has to show again
            // before the next tap can succeed.
            Player.SendMessage("EndShovel");
            // The first stroke must move the bar but leave it at most half full, so the fill is
            // shown to grow over several strokes.
            if (++strokes == 1) Assert.InRange(bar.fillAmount, 0.01f, 0.5f);
        } while (bar.fillAmount < 1 && strokes < 30);
        Assert.True(bar.fillAmount >= 1);
        Assert.Null(GameObject.Find("use"));
        // Digging must not move the player from the spot where he stopped.
        Assert.Equal(standing, Player.transform.position);
        // One extra stroke after the bar is full must not bring Use back, and the player stays
        // busy while the task hands over.
        Player.SendMessage("EndShovel");
        Assert.Null(GameObject.Find("use"));
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 10));
        // Three more seconds without the level-complete log show the digging task did not end a
        // second time and skip past the next task.
        Engine.Run(3);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The hidden dad who walks the points of the garden (his collider's name is what the points
    /// look for), and the points.</summary>
    static GameObject Dad(GameObject prefab, Transform[] points)
    {
        GameObject dad = NeighbourBoxesTests.At(prefab, "DAD_End", new Vector3(5, 0, 0));
        dad.AddComponent<Animator>();
        dad.AddComponent<NavMeshAgent>();
        dad.AddComponent<CharacterIK>();
        dad.AddComponent<BoxCollider>();
        // The kinematic rigidbody lets his collider raise trigger events on the points while the
        // NavMeshAgent moves him.
        dad.AddComponent<Rigidbody>().isKinematic = true;
        dad.SetActive(false);
        for (int i = 0; i < points.Length; i++)
        {
            // Points sit at x = 8 with z = 0, 3, 6 and so on; with two points they are at (8, 0,
            // 0) and (8, 0, 3), and DadWalksThePoints waits for him near the second.
            GameObject point = NeighbourBoxesTests.At(prefab, "Point" + i, new Vector3(8, 0, 3 * i));
            point.AddComponent<BoxCollider>().isTrigger = true;
            point.AddComponent<WateringPlantingTrigger_Level4>();
            points[i] = point.transform;
        }
        return dad;
    }

    /// <summary>The item carried to the area sends dad to each point, where his clip's state (its exit)
    /// moves him on; the task is still on until the last point, then ends.</summary>
    static void DadWalksThePoints(GameObject dadObject, string state, System.Func<bool> done = null)
    {
        Animator dad = dadObject.GetComponent<Animator>();
        Engine.AddStateBehaviour(dad, state, new PlantingWateringEnding_Level4());
        // The state's exit is set to Idle, so when his clip at a point ends he leaves the state
        // and the ending behaviour can send him on.
        Engine.SetStateExit(dad, state, "Idle");
        // Recorded so the test can show that reaching the last point alone does not end the task;
        // his clip there has to finish first.
        string task = CurrentTask;
        CarryTests.PickUp();
        CarryTests.DropAtPlace();
        Assert.True(dad.gameObject.activeSelf);
        Assert.True(RunUntil(() => Vector3.Distance(dad.transform.position, new Vector3(8, 0, 3)) < 1.2f, 10));
        Assert.Equal(task, CurrentTask);
        // Callers whose task does not hand over to GoToTennisCourt pass their own finish
        // condition.
        Assert.True(RunUntil(done ?? (() => CurrentTask == "GoToTennisCourt(Clone)"), 20));
    }

    /// <summary>The garden's own can (no task): picked, it opens its area; put down there, mom waters
    /// each point, the can is gone, the player is free and the round is saved.</summary>
    [Fact]
    public void TheGardenCanPutDownOnItsAreaSendsMomToWaterAndSavesTheRound()
    {
        UserPrefs.isDug = true;
        // Marks the garden as dug and saves it before play, so the prefs the game loads include
        // it.
        UserPrefs.Save();
        QuestSystem.Task task = CarryTests.CarryTask("Env_WaterCan", "PickupItem", 3, 9);
        GameObject prefab = task.TaskPrefab;
        var can = Scenes.Child(prefab, "Garden").AddComponent<Env_WateringCan>();
        can.wateringArea = prefab.transform.Find("DropPlace").gameObject;
        can.wateringArea.name = "Env_WaterCan_Drop";
        // Named and tagged as the drop place the carry helpers aim for, and kept hidden until the
        // can is picked up opens it.
        can.wateringArea.tag = "dropPlace";
        can.wateringArea.SetActive(false);
        can.waterCam = Scenes.Child(prefab, "WaterCam");
        can.points = new Transform[2];
        can.mom = Dad(prefab, can.points);
        CarryTests.PlayCarry(task, StartTasks()[1]);
        Scenes.Child(Player, "WaterCanIK");
        // This round is done when the saved watered count reaches 1; the task stays
        // CarryEnv_WaterCan, as checked below.
        DadWalksThePoints(Object.FindObjectOfType<Env_WateringCan>().mom, "Water", () => UserPrefs.watered == 1);
        Assert.Null(GameObject.Find("Env_WaterCan"));
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.Equal("CarryEnv_WaterCan(Clone)", CurrentTask);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheSeedsOnTheAreaSendDadToPlantEachPointAndTheTaskEndsOnce()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("Seeds");
        GameObject prefab = task.TaskPrefab;
        var seeds = prefab.AddComponent<Level4_Seeds>();
        seeds.area = prefab.transform.Find("DropPlace").gameObject;
        seeds.init = Scenes.Child(prefab, "Init");
        seeds.arrow = Scenes.Child(prefab, "Arrow");
        seeds.plantingCam = Scenes.Child(prefab, "PlantingCam").transform;
        seeds.points = new Transform[2];
        seeds.dad = Dad(prefab, seeds.points);
        // The seeds task comes after the walk to the lake, as the level brings the player to the garden.
        CarryTests.PlayCarry(StartTasks()[0], task, StartTasks()[1]);
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => CurrentTask == "CarrySeeds(Clone)", 20));
        Engine.SetAxis("Vertical", 0);
        Engine.Run(0.5f);
        // Half a second after the seeds task starts, the player is back at the origin, so the task
        // itself places him there.
        Assert.Equal(Vector3.zero, Player.transform.position);
        DadWalksThePoints(Object.FindObjectOfType<Level4_Seeds>().dad, "Plant");
        // Still on GoToTennisCourt three seconds later, so the seeds task ended only once.
        Engine.Run(3);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCanOnTheAreaSendsDadToWaterEachPointAndTheGardenGrowsNextVisit()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("Env_WaterCan");
        GameObject prefab = task.TaskPrefab;
        GameObject area = prefab.transform.Find("DropPlace").gameObject;
        area.name = "Env_WaterCan_Drop";
        var watering = prefab.AddComponent<Level4_Watering>();
        watering.area = area;
        watering.init = Scenes.Child(prefab, "Init").transform;
        watering.arrow = Scenes.Child(prefab, "Arrow");
        watering.waterCam = Scenes.Child(prefab, "WaterCam");
        watering.points = new Transform[2];
        watering.dad = Dad(prefab, watering.points);
        CarryTests.PlayCarry(task, StartTasks()[1]);
        DadWalksThePoints(Object.FindObjectOfType<Level4_Watering>().dad, "Water");
        Engine.Reset();
        // The in-memory prefs are cleared before Load, so isDug can only come back true from what
        // the finished round saved in DataFolder.
        UserPrefs.isDug = false;
        UserPrefs.watered = 0;
        Application.persistentDataPath = DataFolder;
        UserPrefs.Load();
        Assert.True(UserPrefs.isDug);
        var garden = new GameObject("AreaDigged").AddComponent<Env_AreaDigged>();
        garden.grass = garden.gameObject.AddComponent<SpriteRenderer>();
        garden.plants = new[] { Scenes.Child(garden.gameObject, "Plant").transform };
        garden.plants[0].gameObject.SetActive(false);
        // One step lets Env_AreaDigged read the loaded prefs: the hidden plant must show and the
        // grass must become fully transparent.
        Engine.Step();
        Assert.True(garden.plants[0].gameObject.activeSelf);
        Assert.Equal(0f, garden.grass.color.a);
    }

    /// <summary>A cutscene hides the HUD and holds the player, then gives both and the camera back and the
    /// level goes on.</summary>
    [Theory]
    [InlineData(typeof(Level4_Story))]
    [InlineData(typeof(Level4_CarTyreBurst))]
    [InlineData(typeof(Level4_PlantsGrowing))]
    public void ACutsceneEndsItsTaskAndGivesTheHudBack(System.Type cutscene)
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("Cutscene");
        GameObject prefab = task.TaskPrefab;
        // The cutscene type is added by Type, so the three cases share one flow; each branch below
        // sets only the fields of its own type.
        Component scene = prefab.AddComponent(cutscene);
        if (scene is Level4_Story story)
        {
            Scenes.Child(prefab, "TV").AddComponent<BoxCollider>().gameObject.AddComponent<TvTask>();
            story.dad = Scenes.Child(prefab, "DadNpc");
            story.dad.AddComponent<Animator>();
            story.tv = Scenes.Child(prefab, "Screen");
            story.camera1 = Scenes.Child(prefab, "Camera1").transform;
        }
        if (scene is Level4_CarTyreBurst burst)
        {
            burst.car = NeighbourBoxesTests.At(prefab, "Car", new Vector3(5, 0, 0)).transform;
            // The car is set to travel from (5, 0, 0) to (5, 0, 40).
            burst.endPoint = NeighbourBoxesTests.At(prefab, "CarEnd", new Vector3(5, 0, 40)).transform;
            burst.Tyre1 = Scenes.Child(burst.car.gameObject, "Tyre1").transform;
            burst.Tyre2 = Scenes.Child(burst.car.gameObject, "Tyre2").transform;
            burst.smoke = Scenes.Child(prefab, "Smoke").AddComponent<ParticleSystem>();
        }
        if (scene is Level4_PlantsGrowing growing)
        {
            growing.endPos = Scenes.Child(prefab, "EndPos").transform;
            growing.plants = new[] { Scenes.Child(prefab, "Plant").transform };
            for (int i = 0; i < 2; i++) Scenes.Child(growing.plants[0].gameObject, "Leaves" + i).AddComponent<MeshRenderer>().enabled = false;
        }
        Play(task, StartTasks()[1]);
        // Five seconds in, the HUD must still be hidden, which shows the cutscene is still
        // running.
        Engine.Run(5);
        Assert.False(Object.FindObjectOfType<References>().GamePlayUI.activeSelf);
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 60));
        Assert.True(Object.FindObjectOfType<References>().GamePlayUI.activeSelf);
        // The camera must follow the player's CameraFollow child again once the cutscene is over.
        Assert.Same(Player.transform.Find("CameraFollow"), Object.FindObjectOfType<SmoothFollow>().target);
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(3);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
        Assert.Empty(Engine.Errors);
    }
}
