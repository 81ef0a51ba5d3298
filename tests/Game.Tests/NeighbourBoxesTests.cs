/*
 * Two level tests that build task prefabs on the PersuadeTests and CarryTests helpers. The bird
 * test carries the water bowl onto the feeder and checks that the player is moved, the bird flies
 * in and the next task takes over without a level-complete line. The neighbour test has the
 * neighbour carry two boxes. It sends PickInHand each time his animator enters Pick or Drop, as
 * the clips would, and runs until his thank-you line shows. It runs with and without Level7_Story,
 * which decides whether the Run parameter is ever set.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Level 13: the bird's water bowl (Level13Manager) and the neighbour's boxes
/// (NeighborController_Level13, Level13_NeighborShift, Level7_Story).</summary>
public class NeighbourBoxesTests : World
{
    /// <summary>
    /// The position is set in world space.
    /// </summary>
    internal static GameObject At(GameObject parent, string name, Vector3 position)
    {
        GameObject child = Scenes.Child(parent, name);
        child.transform.position = position;
        return child;
    }

    [Fact]
    public void TheWaterBowlOnTheFeederBringsTheBirdAndEndsTheTaskOnce()
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("Bird");
        GameObject prefab = task.TaskPrefab;
        var manager = prefab.AddComponent<Level13Manager>();
        manager.Dad = Scenes.Child(prefab, "DadNpc").AddComponent<Animator>();
        Scenes.Child(prefab, "GirlFollowPoint");
        manager.dropGlow = Scenes.Child(prefab, "DropGlow");
        manager.birdCam = Scenes.Child(prefab, "BirdCam").transform;
        manager.boyPos = At(prefab, "BoyPos", new Vector3(2, 0, 6)).transform;
        manager.bird = At(prefab, "Bird", new Vector3(0, 2, 16));
        manager.bird.AddComponent<Animator>();
        // The bowl is a pick-up trigger at z 3, and the feeder is the drop trigger at z 6;
        // DropTask points at the feeder.
        GameObject bowl = At(prefab, "WaterBowl", new Vector3(0, 0.5f, 3));
        bowl.tag = "PickupItem";
        bowl.AddComponent<BoxCollider>().isTrigger = true;
        GameObject feeder = At(prefab, "FeederPlace", new Vector3(0, 0.5f, 6));
        feeder.tag = "dropPlace";
        feeder.AddComponent<BoxCollider>().isTrigger = true;
        bowl.AddComponent<DropTask>().DropPosition = feeder.transform;
        manager.BirdFeeder = feeder.transform;
        CarryTests.PlayCarry(task, StartTasks()[1]);
        CarryTests.PickUp();
        CarryTests.DropAtPlace();
        // Dropping the bowl moves the player exactly onto BoyPos at (2, 0, 6).
        Assert.Equal(new Vector3(2, 0, 6), Player.transform.position);
        GameObject bird = GameObject.Find("Bird");
        // The bird, which starts 10 units past the feeder at height 2, must come within 0.15 of it
        // within 8 seconds.
        Assert.True(RunUntil(() => Vector3.Distance(bird.transform.position, feeder.transform.position) < 0.15f, 8));
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 15));
        Engine.Run(3);
        // Three seconds later the task is still GoToTennisCourt, and no level-complete line was
        // logged, so this task hands over to the next one.
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheNeighbourCarriesEachBoxToItsPlaceAndThanksThePlayer(bool story)
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("MoveHouse");
        GameObject prefab = task.TaskPrefab;
        prefab.AddComponent<Level13_NeighborShift>();
        // Only with Level7_Story does the neighbour ever run.
        if (story) prefab.AddComponent<Level7_Story>();
        GameObject neighbour = At(prefab, "Neighbour", new Vector3(4, 0, 0));
        neighbour.AddComponent<Animator>();
        neighbour.AddComponent<NavMeshAgent>();
        neighbour.AddComponent<CharacterIK>();
        var carrier = neighbour.AddComponent<NeighborController_Level13>();
        carrier.boxHoldPos = Scenes.Child(neighbour, "Hold").transform;
        carrier.boxes = new GameObject[2];
        carrier.DropPos = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Box i starts at (4, 0, 3 + 3i), and its place is 4 units to the right at x 8.
            carrier.boxes[i] = At(prefab, "Box" + i, new Vector3(4, 0, 3 + 3 * i));
            Scenes.Child(carrier.boxes[i], "LHand");
            Scenes.Child(carrier.boxes[i], "RHand");
            carrier.DropPos[i] = At(prefab, "BoxPlace" + i, new Vector3(8, 0, 3 + 3 * i)).transform;
        }
        carrier.finalPos = At(prefab, "Final", new Vector3(6, 0, 0)).transform;
        Play(task, StartTasks()[1]);
        neighbour = GameObject.Find("Neighbour");
        Animator animator = neighbour.GetComponent<Animator>();
        string last = null;
        bool ran = false;
        // last holds the previous state, so PickInHand is sent only once on each entry into Pick
        // or Drop. The loop gives up after 60 seconds.
        Assert.True(RunUntil(() =>
        {
            string state = Engine.AnimatorState(animator);
            // ran stays true once the Run parameter has been seen true on any step.
            ran |= Equals(true, Engine.AnimatorParameter(animator, "Run"));
            // The Pick and Drop clips send PickInHand.
            if (state != last && (state == "Pick" || state == "Drop")) neighbour.SendMessage("PickInHand");
            last = state;
            return Object.FindObjectOfType<TutorialManager>().Dialog_Text.text == "Thanks for the help, neighbour!";
        }, 60));
        // Each box ends exactly at its own place.
        for (int i = 0; i < 2; i++) Assert.Equal(GameObject.Find("BoxPlace" + i).transform.position, GameObject.Find("Box" + i).transform.position);
        Assert.Equal(new Vector3(6, 0, 0), neighbour.transform.position);
        Assert.Equal(story, ran);
        Assert.Empty(Engine.Errors);
    }
}
