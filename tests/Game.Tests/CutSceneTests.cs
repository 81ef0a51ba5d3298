/*
 * Checks the intro cut scene. For level 0 the scene plays the story, types out the story line,
 * fades, and can be skipped into gameplay. For a later level, gameplay loads at once. CutScene
 * sets the level, registers both scenes, builds the cut scene's layer when that scene loads, and
 * returns its manager after a short run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Intro cut scene and loading: CutSceneManager.</summary>
public class CutSceneTests : World
{
    /// <summary>Registers the gameplay scene (build index 2) and the cut scene, whose manager sits on
    /// the cut scene's animator, and loads the cut scene.</summary>
    static CutSceneManager CutScene(int level)
    {
        // The level must be set before the cut scene loads, because the two tests expect different
        // behaviour from levels 0 and 7.
        Constants.selectedLevel = level;
        Scenes.RegisterGameplay(StartTasks());
        Engine.RegisterScene("CutScene", () =>
        {
            var layer = new GameObject("CutSceneLayer");
            var manager = layer.AddComponent<CutSceneManager>();
            manager.CutSceneLayer = layer.AddComponent<Animator>();
            manager.CutScene = new[] { Scenes.Child(layer, "CutScene0") };
            manager.CutScene[0].SetActive(false);
            manager.StoryLinePaper = Scenes.Child(layer, "StoryLinePaper");
            manager.StoryLineTxt = Scenes.Child(manager.StoryLinePaper, "StoryLine").AddComponent<Text>();
            manager.TheENd = Scenes.Child(layer, "TheEnd").AddComponent<Text>();
            manager.SkipBtn = Scenes.Child(layer, "Skip").AddComponent<Button>();
            manager.SkipBtn.onClick.AddListener(manager.Skip);
        });
        Scenes.Boot();
        Engine.LoadScene("CutScene");
        Engine.Run(0.2f);
        // For a later level the layer is already gone, so this can return null; the second test
        // ignores the result.
        return Object.FindObjectOfType<CutSceneManager>();
    }

    [Fact]
    public void TheFirstLevelShowsTheStoryAndSkipLoadsTheGameplay()
    {
        CutSceneManager manager = CutScene(0);
        // For level 0 the first cut scene is switched on, while the story paper stays hidden until
        // LoadStoryText is sent.
        Assert.True(manager.CutScene[0].activeSelf);
        Assert.False(manager.StoryLinePaper.activeSelf);
        manager.SendMessage("LoadStoryText");
        Engine.Run(1);
        Assert.True(manager.StoryLinePaper.activeSelf);
        // StartsWith takes the expected prefix first: after one second the shown text is only the
        // start of the story line, and two seconds later it is the whole line.
        Assert.StartsWith(manager.StoryLineTxt.text, Constants.StoryLine[0]);
        Engine.Run(2);
        Assert.Equal(Constants.StoryLine[0], manager.StoryLineTxt.text);
        manager.SendMessage("FadeOut");
        Assert.True(Engine.AnimatorTriggerSet(manager.CutSceneLayer, "fadeOut"));
        Assert.True(Scenes.Tap("Skip"));
        // The first tap skips; a second tap finds no Skip to press.
        Assert.False(Scenes.Tap("Skip"));
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("CutSceneLayer"));
        Assert.StartsWith("GoToLake", Object.FindObjectOfType<QuestSystem>().currentTask.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ALaterLevelLoadsTheGameplayAtOnceAndUnpausesIt()
    {
        // Time scale starts at zero so the last assert shows that loading the gameplay set it back
        // to one.
        Time.timeScale = 0;
        CutScene(7);
        Assert.Null(GameObject.Find("CutSceneLayer"));
        Assert.NotNull(Object.FindObjectOfType<QuestSystem>());
        Assert.Equal(1, Time.timeScale);
    }
}
