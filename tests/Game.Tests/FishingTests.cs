/*
 * Builds a fishing lake task by hand and plays it to check how FishingController wins and loses.
 * Lake sets up the camera, sea, rod, hook and one fish around x = 50, away from the walking path.
 * ReachLake walks the player onto the start point until the controller's startGame flag is set and
 * the fishing UI has replaced the gameplay UI. The win test first casts at empty water to see the
 * hook go out and come back, then casts eight times at the still fish and checks the counter after
 * each catch. The lose test ends the round either by the timer or by the Back button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Fishing: eight catches win; the timer running out or Back loses.</summary>
public class FishingTests : World
{
    /// <summary>The lake task: its start point, a camera over the sea, the rod's hook and one fish under the camera.</summary>
    static QuestSystem.Task Lake()
    {
        QuestSystem.Task task = Scenes.Task("Lake", "Catch eight fish.", new Vector3(0, 0, 3), typeof(EndPointReached_Level8));
        GameObject prefab = task.TaskPrefab;
        prefab.transform.Find("Target").name = "GameStartPos";
        var fishing = prefab.AddComponent<FishingController>();
        prefab.AddComponent<LineRenderer>();
        prefab.AddComponent<Timer>();
        fishing.mainCam = Scenes.Child(prefab, "FishingCam").transform;
        fishing.mainCam.gameObject.AddComponent<Camera>();
        fishing.mainCam.position = new Vector3(50, 5, 0);
        // The camera sits 5 units above the sea and looks straight down, so the screen points the
        // tests take from it map onto the water plane near y = 0.
        fishing.mainCam.rotation = Quaternion.Euler(90, 0, 0);
        // 1 << 4 is 16, the mask bit for layer 4, which is the layer given to the sea below; the
        // mask and the sea's layer must be changed together.
        fishing.lm = 1 << 4;
        fishing.sea = Scenes.Child(prefab, "Sea");
        fishing.sea.layer = 4;
        fishing.sea.transform.position = new Vector3(50, -0.1f, 0);
        fishing.sea.AddComponent<BoxCollider>().size = new Vector3(20, 0.2f, 20);
        fishing.hookStartPoint = Scenes.Child(prefab, "Rod").transform;
        fishing.hookStartPoint.position = new Vector3(50, 1, -3);
        fishing.hookEndPoint = Scenes.Child(prefab, "Hook").transform;
        // The hook starts exactly at the rod's point, and the win test expects it to return to
        // exactly that position after a cast.
        fishing.hookEndPoint.position = fishing.hookStartPoint.position;
        fishing.hookEndPoint.gameObject.AddComponent<Hook>().fc = fishing;
        fishing.hookEndPoint.gameObject.AddComponent<Rigidbody>().useGravity = false;
        fishing.hookEndPoint.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        Scenes.Child(fishing.hookEndPoint.gameObject, "HookSprite").AddComponent<SpriteRenderer>();
        fishing.hookSpeed = 0.1f;
        fishing.hookToleranceDistance = 0.15f;
        fishing.hitPosition = Scenes.Child(prefab, "HitPosition").transform;
        fishing.fishCounterText = Scenes.Child(prefab, "Counter").AddComponent<Text>();
        fishing.cg = Scenes.Child(prefab, "FishingUI");
        fishing.cg.SetActive(false);
        fishing.canvasGroup = fishing.cg.AddComponent<CanvasGroup>();
        fishing.tutFishing = Scenes.Child(fishing.cg, "Tutorial");
        var back = Scenes.Child(fishing.cg, "Back").AddComponent<Button>();
        back.onClick.AddListener(fishing.OnBackBtnClick);
        GameObject fish = Scenes.Child(prefab, "Fish");
        fish.transform.position = new Vector3(50, 0, 0);
        fish.AddComponent<BoxCollider>();
        fish.AddComponent<Rigidbody>().useGravity = false;
        var mover = fish.AddComponent<FishMover>();
        mover.movePoints = new[] { Scenes.Child(prefab, "Swim").transform };
        // The fish's only swim point is its own position, so it stays under the camera and every
        // cast at (50, 0, 0) can reach it.
        mover.movePoints[0].position = fish.transform.position;
        mover.capturedFish = Engine.Prefab("CapturedFish");
        return task;
    }

    /// <summary>
    /// Looked up on each use because the controller that runs is on the clone of the prefab built
    /// in Lake.
    /// </summary>
    static FishingController Fishing { get { return Object.FindObjectOfType<FishingController>(); } }

    /// <summary>Walks the player onto the lake's start point.</summary>
    static void ReachLake()
    {
        Play(Lake());
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Fishing.startGame, 10));
        Engine.SetAxis("Vertical", 0);
        Assert.True(GameObject.Find("FishingUI").activeSelf);
        Assert.False(Object.FindObjectOfType<References>().GamePlayUI.activeSelf);
    }

    [Fact]
    public void EightCatchesWinTheLevel()
    {
        ReachLake();
        Transform hook = GameObject.Find("Hook").transform;
        Camera cam = GameObject.Find("FishingCam").GetComponent<Camera>();
        // This spot is 3 units west of and 2 units south of the fish, so the first cast lands on
        // open water and must not catch anything.
        Vector3 spot = new Vector3(47, 0, -2);
        Engine.SetMousePosition((Vector2)cam.WorldToScreenPoint(spot));
        Engine.SetMouseButton(0, true);
        // One step with the button held gives a single press, and releasing it afterwards lets the
        // next cast count as a new press.
        Engine.Step();
        Engine.SetMouseButton(0, false);
        Assert.True(RunUntil(() => Vector3.Distance(hook.position, spot) < 0.2f, 3));
        Assert.True(RunUntil(() => hook.position == Fishing.hookStartPoint.position, 3));
        Engine.SetMousePosition((Vector2)cam.WorldToScreenPoint(new Vector3(50, 0, 0)));
        for (int i = 1; i <= 8; i++)
        {
            Engine.SetMouseButton(0, true);
            Engine.Step();
            Engine.SetMouseButton(0, false);
            // The hook already has its HookSprite child, so a second child means a fish has been
            // caught on it.
            Assert.True(RunUntil(() => hook.childCount == 2, 5));
            Assert.True(RunUntil(() => Fishing.fishCaptured == i, 5));
            // After catch i the counter must read, for example, "Fish Captured: 3/8" on the third
            // catch.
            Assert.Equal("Fish Captured: " + i + "/8", GameObject.Find("Counter").GetComponent<Text>().text);
        }
        Assert.True(RunUntil(() => Engine.Log.Contains("Level 29 complete"), 8));
        Assert.True(Object.FindObjectOfType<References>().GamePlayUI.activeSelf);
        Assert.DoesNotContain("Level 29 failed", Engine.Log);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheTimerRunningOutOrBackLoses(bool back)
    {
        ReachLake();
        GameObject ui = Object.FindObjectOfType<References>().GamePlayUI;
        if (back) Assert.True(Engine.Click(GameObject.Find("Back").GetComponent<Button>()));
        else Engine.Run(89);
        Assert.False(ui.activeSelf);
        Assert.True(RunUntil(() => ui.activeSelf, back ? 0.1f : 4));
        Assert.True(RunUntil(() => Engine.Log.Contains("Level 29 failed"), 5));
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
    }
}
