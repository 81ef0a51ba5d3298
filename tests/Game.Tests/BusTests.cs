/*
 * Builds level 18's task prefab by hand: a camera-switch trigger, a hide point, a bus with start,
 * stop and end marks along z, and Mom with a one-point path. It then plays the prefab in the
 * gameplay scene with traffic and checks the bus run, Mom's walk, the dialog line, and that the
 * quest moves on exactly once. PlayWithTraffic is the shared scene setup, and the prefab must be
 * finished before it loads the scene. A second test checks that walking into the start trigger
 * sets the school bus moving.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

/// <summary>Level 18: the bus to the stop, Mom walking to or from it, and on (Level18Manager,
/// BusController, MoveAtPath, LookatTarget).</summary>
public class BusTests : World
{
    /// <summary>
    /// Every marker is given (6, 0, z), so only z differs; for example At(prefab, "BusStop", 10)
    /// puts the stop at (6, 0, 10).
    /// </summary>
    static GameObject At(GameObject parent, string name, float z) { return NeighbourBoxesTests.At(parent, name, new Vector3(6, 0, z)); }

    /// <summary>The gameplay scene with the traffic spawner, after the given change to the player prefabs.</summary>
    internal static void PlayWithTraffic(System.Action<GameObject> player, params QuestSystem.Task[] tasks)
    {
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(tasks);
            new GameObject("Traffic").AddComponent<ITSCarSpawnerController>();
            // The callback sees every player prefab listed in References after the gameplay scene
            // and traffic spawner exist; a null callback leaves the prefabs as they are.
            foreach (GameObject prefab in Object.FindObjectOfType<References>().players) player?.Invoke(prefab);
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }

    /// <summary>The player walks into the camera switch by the stop; the bus comes, Mom walks her path
    /// (off the bus onto the pavement, or to the bus and on board), and the task ends once.</summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheBusComesMomWalksAndTheTaskEnds(bool momInBus)
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("Bus");
        GameObject prefab = task.TaskPrefab;
        var manager = prefab.AddComponent<Level18Manager>();
        manager.isMomInBus = momInBus;
        manager.showDialog = true;
        GameObject sw = PersuadeTests.UseItem(prefab, "SwitchCam", 3);
        // The tag UseItem gave it is cleared, and the test reaches the switch only by walking into
        // it.
        sw.tag = "Untagged";
        manager.HidePosition = At(prefab, "Hide", -20).transform;
        manager.lookatCam = Scenes.Child(prefab, "LookCam").AddComponent<LookatTarget>();
        // The camera, bus and Mom start inactive; GameObject.Find only returns active objects, so
        // finding them later shows the manager switched them on.
        manager.lookatCam.gameObject.SetActive(false);
        manager.bus = At(prefab, "Bus", 0);
        manager.bus.SetActive(false);
        var bus = manager.bus.AddComponent<BusController>();
        bus.speed = 0.5f;
        // The waits below are sized to this speed and linear curve: 3 seconds to reach the stop at
        // z 10, then 8 more to reach the end at z 30.
        bus.curve = AnimationCurve.Linear(0, 0, 1, 1);
        bus.StartPosition = At(prefab, "BusStart", 0).transform;
        bus.MidPositionPosition = At(prefab, "BusStop", 10).transform;
        bus.EndPosition = At(prefab, "BusEnd", 30).transform;
        // An empty array, so there are no wheels to turn.
        bus.tyres = new Transform[0];
        manager.NpcMom = At(prefab, "NpcMom", 12);
        manager.NpcMom.SetActive(false);
        manager.NpcMom.AddComponent<Animator>();
        var walk = manager.NpcMom.AddComponent<MoveAtPath>();
        walk.speed = 2;
        // Mom's path is a single point at z 14, two units past where she stands at z 12.
        walk.path = new[] { At(prefab, "Pavement", 14).transform };
        // The second start task is queued behind this one, so the quest has a next task to move on
        // to.
        PlayWithTraffic(null, task, StartTasks()[1]);
        Engine.SetAxis("Vertical", 1);
        // The bus is found only once it is active, which happens after the player walks into the
        // switch.
        Assert.True(RunUntil(() => GameObject.Find("Bus") != null, 10));
        Engine.SetAxis("Vertical", 0);
        // By then the player has been moved to the hide point at (6, 0, -20).
        Assert.Equal(new Vector3(6, 0, -20), Player.transform.position);
        GameObject mom = GameObject.Find("NpcMom"), busObject = GameObject.Find("Bus");
        // 9.99 rather than 10 leaves room for float error as the bus settles on the stop mark.
        Assert.True(RunUntil(() => busObject.transform.position.z > 9.99f, 3));
        // Mom must have stopped and be within 0.4 of the pavement point at z 14; the message
        // reports where she is if not.
        Assert.True(RunUntil(() => !mom.GetComponent<MoveAtPath>().enableMove && mom.transform.position.z > 13.6f, 3), "mom " + mom.transform.position);
        // The dialog line shows only when Mom starts in the bus; otherwise the text must be empty,
        // with a null text counting as empty.
        Assert.Equal(momInBus ? "How can I get driving licence?" : "", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text ?? "");
        Assert.True(RunUntil(() => busObject.transform.position.z > 29.99f, 8));
        // Both branches compare parents. When Mom starts in the bus, she ends under the level
        // manager's object (she got off). Otherwise she ends under the bus (she got on).
        Assert.Equal(momInBus ? mom.transform.parent.gameObject : busObject, momInBus ? Object.FindObjectOfType<Level18Manager>().gameObject : mom.transform.parent.gameObject);
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 15));
        Engine.Run(3);
        // Three more seconds with no "Level 29 complete" in the log shows that nothing was
        // completed a second time.
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WalkingIntoTheStartTriggerDrivesTheSchoolBus()
    {
        Play(StartTasks());
        var bus = new GameObject("SchoolBus").AddComponent<SchoolBusMove>();
        // A null parent places the start trigger 3 units ahead in the scene itself; clearing its
        // tag leaves walking in as the only way to reach it.
        GameObject start = PersuadeTests.UseItem(null, "BusStart", 3);
        start.tag = "Untagged";
        start.AddComponent<BusStartTrigger>();
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => bus.BusMove, 5));
        Engine.Run(1);
        // One second after BusMove turns on, the bus has gone about 4 units along z, between 3.5
        // and 4.5.
        Assert.InRange(bus.transform.position.z, 3.5f, 4.5f);
    }
}
