using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J40 Level 4 garden: digging with the shovel (Level4_Planting, CleanSnow, CleanerTool).</summary>
public class J40GardenTests : World
{
    /// <summary>The bar is full at half the soil dug; strokes after that end the task once.</summary>
    [Fact]
    public void DiggingFillsTheBarAndEndsTheTaskOnce()
    {
        QuestSystem.Task task = J43PersuadeTests.TaskPrefab("Digging");
        CleanerTool tool = J47SnowTests.Patch(Scenes.Child(task.TaskPrefab, "Soil"), 32);
        tool.brushSize = new Vector2(8, 8);
        task.TaskPrefab.AddComponent<Level4_Planting>().cleanTool = tool;
        Play(task, StartTasks()[1]);
        var refs = Object.FindObjectOfType<References>();
        refs.shovelFill = Scenes.Child(refs.GamePlayUI, "ShovelFill");
        Image bar = refs.shovelFill.AddComponent<Image>();
        refs.DigitalClockSprite = Scenes.Child(refs.GamePlayUI, "Clock");
        J43PersuadeTests.WalkAndUse();
        Player.SendMessage("EndShovel");
        Assert.InRange(bar.fillAmount, 0.01f, 0.5f);
        // Strokes over the patch until the bar is full, and one more after it.
        for (int i = 0; i < 16 && bar.fillAmount < 1; i++)
        {
            Player.transform.position = new Vector3(i % 4 - 1.5f, 0, i / 4 + 4.5f);
            Player.SendMessage("EndShovel");
        }
        Player.SendMessage("EndShovel");
        Assert.True(bar.fillAmount >= 1);
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Assert.True(RunUntil(() => J06CarryTests.CurrentTask == "GoToTennisCourt(Clone)", 10));
        Engine.Run(3);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
        Assert.Empty(Engine.Errors);
    }
}
