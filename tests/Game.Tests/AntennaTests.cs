/*
 * Builds the FixAntenna task prefab by hand (Level3_FixAntenna with its rod, markers, roof end
 * point and hidden TV image), plays it, and then fills the antenna fields of the live References.
 * The test drives the level through Press, Engine.Run and RunUntil, checking the signal fill, the
 * UI, the Climb and ClimbDown flags and the change of task.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level 3: climb to the roof, turn the antenna until the signal passes its mark, climb down.</summary>
public class AntennaTests : World
{
    /// <summary>
    /// Sends a button name to the MenuItemInteraction found in the scene. Holding a button is a
    /// Down press, a run, then an Up press.
    /// </summary>
    static void Press(string key) { Object.FindObjectOfType<MenuItemInteraction>().OnButtonPress(key); }

    [Fact]
    public void TurningTheAntennaToItsMarkShowsTheTvAndEndsTheTask()
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("FixAntenna");
        GameObject prefab = task.TaskPrefab;
        var fix = prefab.AddComponent<Level3_FixAntenna>();
        // These fields are set on the prefab before Play, so the game's FixAntenna(Clone) carries
        // them.
        fix.startPos = Scenes.Child(prefab, "StartPos").transform;
        PersuadeTests.UseItem(prefab, "Antenna", 3);
        fix.AntennaPos = Scenes.Child(prefab, "AntennaPos").transform;
        fix.AntennaPos.position = new Vector3(0, 0, 6);
        GameObject roof = Scenes.Child(prefab, "RoofEnd");
        roof.transform.position = new Vector3(0, 4, 6);
        roof.AddComponent<BoxCollider>().isTrigger = true;
        roof.AddComponent<EndPointReached_Level8>();
        fix.AntennaCam = Scenes.Child(prefab, "AntennaCam").transform;
        fix.Antenna = Scenes.Child(prefab, "AntennaRod").transform;
        fix.Antenna.eulerAngles = new Vector3(90, 90, 0);
        fix.AntennaTarget = Scenes.Child(prefab, "AntennaTarget").transform;
        fix.left = Scenes.Child(prefab, "Left").transform;
        fix.right = Scenes.Child(prefab, "Right").transform;
        fix.TVImage = Scenes.Child(prefab, "TVImage");
        // Hidden here so that its turning active later shows that the task switched it on.
        fix.TVImage.SetActive(false);
        Play(task, StartTasks()[1]);
        var refs = Object.FindObjectOfType<References>();
        refs.AntennaUI = Scenes.Child(refs.GamePlayUI, "AntennaUI");
        refs.AntennaUI.SetActive(false);
        refs.SignalFillImage = Scenes.Child(refs.AntennaUI, "Signal").AddComponent<Image>();
        refs.AntennaTutorial = Scenes.Child(refs.GamePlayUI, "AntennaTutorial");

        PersuadeTests.WalkAndUse();
        Assert.Equal(new Vector3(0, 0, 6), Player.transform.position);
        // AnimatorParameter returns an object, so the check compares against a boxed true.
        Assert.Equal(true, Engine.AnimatorParameter(Player.GetComponent<Animator>(), "Climb"));
        // The climb clip carries the player, whose controller is off, to the roof's end point.
        var body = Player.AddComponent<CapsuleCollider>();
        Player.transform.position = roof.transform.position;
        Engine.Run(0.5f);
        Object.Destroy(body);
        Assert.True(refs.AntennaUI.activeSelf);
        Image signal = refs.SignalFillImage;
        Assert.InRange(signal.fillAmount, 0.49f, 0.51f);
        Press("AntennaLeftDown");
        Engine.Run(0.5f);
        Press("AntennaLeftUp");
        Assert.False(refs.AntennaTutorial.activeSelf);
        // Half a second of left lowers the fill to 0.3–0.4. After the release the fill must stay
        // within 0.011 of that value for a further second.
        float low = signal.fillAmount;
        Assert.InRange(low, 0.3f, 0.4f);
        Engine.Run(1);
        Assert.InRange(signal.fillAmount, low - 0.011f, low + 0.011f);
        Press("AntennaRightDown");
        // Right is held without a release until the UI closes, which must happen within 4 seconds,
        // with the fill then above 0.96.
        Assert.True(RunUntil(() => !refs.AntennaUI.activeSelf, 4));
        Assert.True(signal.fillAmount > 0.96f);
        Press("AntennaRightUp");
        Engine.Run(3);
        Assert.True(Object.FindObjectOfType<Level3_FixAntenna>().TVImage.activeSelf);
        Assert.Equal(true, Engine.AnimatorParameter(Player.GetComponent<Animator>(), "ClimbDown"));
        // After 7.5 seconds the task has still not moved on. GoToTennisCourt must follow within 15
        // more seconds.
        Engine.Run(7.5f);
        Assert.Equal("FixAntenna(Clone)", Object.FindObjectOfType<QuestSystem>().currentTask.name);
        Engine.Run(1);
        Assert.True(RunUntil(() => Object.FindObjectOfType<QuestSystem>().currentTask.name == "GoToTennisCourt(Clone)", 15));
        Assert.Same(GameObject.Find("CameraFollow").transform, Object.FindObjectOfType<SmoothFollow>().target);
        Player.transform.position = new Vector3(0, 0, 6);
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Engine.Log.Contains("Level 29 complete"), 20));
        Assert.Equal(false, Engine.AnimatorParameter(Player.GetComponent<Animator>(), "ClimbDown"));
        Assert.Empty(Engine.Errors);
    }
}
