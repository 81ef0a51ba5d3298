/*
 * Checks the HUD against real scene loads: ObjectiveManager's text and sliding panel, the
 * direction arrow that points at the current task's place, the ArrowsController sequence, and
 * TutorialManager's Use and dialog hints. Load registers the tasks and loads Gameplay without
 * running frames, so the panel's first movement can be sampled. MovePlayer teleports the player
 * and runs 0.2 seconds so triggers notice. The tasks sit at x = 10 and x = -10, so the arrow must
 * turn from a yaw of 90 degrees to 270.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Objective panel and target arrow; tutorial hints and the dialog box.</summary>
public class HudTests : World
{
    /// <summary>
    /// Seen from the origin, East lies at a yaw of 90 degrees and West at 270, the angles the arrow
    /// test expects.
    /// </summary>
    static readonly Vector3 East = new Vector3(10, 0, 0), West = new Vector3(-10, 0, 0);

    /// <summary>Loads the gameplay scene without running frames, so the panel's slide can be watched.</summary>
    static void Load(params QuestSystem.Task[] tasks)
    {
        Scenes.RegisterGameplay(tasks);
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
    }

    /// <summary>Two places, one east and one west of the HUD arrow, so it has to turn.</summary>
    static QuestSystem.Task[] EastThenWest()
    {
        return new[]
        {
            Scenes.Task("GoToLake", "Go to the lake for fishing.", East, typeof(GoToTask)),
            Scenes.Task("GoToTennisCourt", "Lets go to the tennis court.", West, typeof(LevelEndTigger)),
        };
    }

    static ObjectiveManager Objectives { get { return SingletonForScripts<ObjectiveManager>.Instance; } }
    static TutorialManager Tutorial { get { return SingletonForScripts<TutorialManager>.Instance; } }
    static GameObject Arrow { get { return GameObject.Find("Canvas").transform.Find("DirectionArrow").gameObject; } }

    static float Yaw(GameObject arrow) { return arrow.transform.eulerAngles.y; }

    /// <summary>Puts the player down at a place; the triggers there see it on the next physics step.</summary>
    static void MovePlayer(Vector3 place) { Player.transform.position = place; Engine.Run(0.2f); }

    [Fact]
    public void EachTaskStepsTheObjectiveAndTheArrowTurnsToItsPlace()
    {
        Load(EastThenWest());
        Engine.Run(0.3f);
        var panel = Objectives.GetComponent<RectTransform>();
        Assert.Equal("Go to the lake for fishing.", Objectives.ObjectiveText.text);
        // At 0.3 seconds the panel must be between -99 and -1, partway through its slide; at 0.6
        // seconds it must rest at -100 to three decimals.
        Assert.InRange(panel.anchoredPosition.y, -99f, -1f);
        Engine.Run(0.3f);
        Assert.Equal(-100f, panel.anchoredPosition.y, 3);

        GameObject arrow = Arrow;
        // The arrow starts hidden and must appear later, already pointing east.
        Assert.False(arrow.activeSelf);
        Assert.True(RunUntil(() => arrow.activeSelf && Mathf.Abs(Yaw(arrow) - 90) < 1, 5));

        MovePlayer(East);
        Assert.True(RunUntil(() => Objectives.ObjectiveText.text == "Lets go to the tennis court.", 5));
        Assert.True(RunUntil(() => arrow.activeSelf && Mathf.Abs(Yaw(arrow) - 270) < 1, 8));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheObjectiveListIsChosenThroughTheLevelOrder()
    {
        // The level order is kept in PlayerPrefs; GameManager loads it at the start.
        UserPrefs.LevelOrder[Scenes.StartLevel] = 28;
        UserPrefs.Save();
        Load(EastThenWest());
        Engine.Run(0.5f);
        // The text shown matches neither task's own text, so it comes from the objective list
        // chosen through the saved level order.
        Assert.Equal("Ask your wife to play tennis with you.", Objectives.ObjectiveText.text);
    }

    [Fact]
    public void ATaskPastTheEndOfTheListHidesThePanel()
    {
        Load(Scenes.Task("GoEast", "Go east.", East, typeof(GoToTask)),
            Scenes.Task("GoWest", "Go west.", West, typeof(GoToTask)),
            Scenes.Task("GoHome", "Go home.", new Vector3(0, 0, 10), typeof(LevelEndTigger)));
        Engine.Run(0.5f);
        MovePlayer(East);
        // After the first task the panel shows the objective list's next entry, not "Go west.", so
        // the panel follows its own list rather than the tasks.
        Assert.True(RunUntil(() => Objectives.ObjectiveText.text == "Lets go to the tennis court.", 5));
        Assert.True(Objectives.Objective.activeSelf);
        MovePlayer(West);
        Assert.True(RunUntil(() => !Objectives.Objective.activeSelf, 5));
        // Once the third task is past the end of the list, the panel hides and keeps the last text
        // it showed.
        Assert.Equal("Lets go to the tennis court.", Objectives.ObjectiveText.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheGuideArrowsLightOneAfterAnotherAndAllGoOutAtTheEnd()
    {
        var controller = new GameObject("Arrows").AddComponent<ArrowsController>();
        controller.Arrows = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            controller.Arrows[i] = Scenes.Child(controller.gameObject, "Arrow" + i);
            // Only the first arrow is lit at the start.
            controller.Arrows[i].SetActive(i == 0);
        }
        // The Inspector wires the next-arrow step to an on-screen button's click.
        var next = new GameObject("Next");
        next.AddComponent<Button>().onClick.AddListener(controller.ActivateNextArrows);
        // One step lets the controller start before the first click.
        Engine.Step();

        Assert.True(Engine.Click(next.GetComponent<Button>()));
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(controller.Arrows, a => a.activeSelf));
        // Three more clicks step from arrow 1 past the last arrow, after which none is lit.
        for (int i = 0; i < 3; i++) Engine.Click(next.GetComponent<Button>());
        Assert.All(controller.Arrows, a => Assert.False(a.activeSelf));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A use point of the ant task, tagged as InteractionManager looks for.</summary>
    static QuestSystem.Task AntTask(Vector3 nest)
    {
        QuestSystem.Task task = Scenes.Task("KillAnts", "Spray on insects.", new Vector3(0, 0, 30), typeof(GoToTask));
        GameObject ants = Scenes.Child(task.TaskPrefab, "AntsPosition");
        ants.tag = "UseItem";
        ants.transform.position = nest;
        var trigger = ants.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        task.TaskPrefab.AddComponent<AntInfestation>();
        return task;
    }

    [Fact]
    public void TheUseHintShowsNearAUsePointOnATutorialLevel()
    {
        // The hint checks depend on the selected level: the next test leaves it unset and expects
        // no Use hint at the same spot.
        Constants.selectedLevel = 1;
        Play(AntTask(East));
        MovePlayer(East);
        Assert.True(Tutorial.UseButton.activeSelf);
        // Near a use point only the Use hint shows, not the pick-up or open hints.
        Assert.False(Tutorial.PickUp.activeSelf);
        Assert.False(Tutorial.Open.activeSelf);
        MovePlayer(Vector3.zero);
        Assert.False(Tutorial.UseButton.activeSelf);
    }

    [Fact]
    public void TheDialogHintComesBackAfterItHidItself()
    {
        Play(AntTask(East));
        GameObject box = Tutorial.Dialog.transform.GetChild(0).gameObject;
        MovePlayer(East);
        Assert.False(Tutorial.UseButton.activeSelf);
        Assert.True(Scenes.Tap("use"));
        Assert.True(box.activeInHierarchy);
        Assert.Equal("Find the bug spray first.", Tutorial.Dialog_Text.text);
        // Just over three seconds later, the dialog box must have hidden itself.
        Engine.Run(3.1f);
        Assert.False(box.activeInHierarchy);

        MovePlayer(Vector3.zero);
        // Leaving the spot and coming back, then tapping Use again, must show the box again even
        // though it hid itself before.
        MovePlayer(East);
        Assert.True(Scenes.Tap("use"));
        Assert.True(box.activeInHierarchy);
        Engine.Run(3.1f);
        Assert.False(box.activeInHierarchy);
    }
}
