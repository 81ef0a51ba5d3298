/*
 * Walks past three family members placed 3 units apart along z and taps Use at each, checking the
 * dialog line shown. Between taps the test also calls GroceryAsked directly with a name. The task
 * must stay current until the third Use, then move on exactly once and free the player.
 */
using UnityEngine;
using Xunit;

/// <summary>Ask the family what to buy.</summary>
public class GroceryTests : World
{
    /// <summary>Walks on to the next person to ask and taps Use there.</summary>
    static void WalkAndAsk()
    {
        Engine.SetAxis("Vertical", 1);
        // The tap is tried while walking forward, so it succeeds as soon as the Use button appears
        // near the next person.
        Assert.True(RunUntil(() => Scenes.Tap("use"), 8));
        Engine.SetAxis("Vertical", 0);
    }

    [Fact]
    public void AskingEachOfTheFamilyOnceCompletesTheTaskOnce()
    {
        QuestSystem.Task task = Scenes.Task("AskForGrocery", "Ask the family what to buy.", new Vector3(0, 0, 30), typeof(AudioSource));
        var ask = task.TaskPrefab.AddComponent<AskForGroceryTask>();
        GameObject[] family = new GameObject[3];
        string[] names = { "Ask_Dad", "Ask_Boy", "Ask_Girl" };
        for (int i = 0; i < 3; i++)
        {
            family[i] = Scenes.Child(task.TaskPrefab, names[i]);
            family[i].tag = "UseItem";
            family[i].transform.position = new Vector3(0, 0.5f, 3 + 3 * i);
            family[i].AddComponent<BoxCollider>().isTrigger = true;
        }
        ask.Man = family[0];
        ask.boy = family[1];
        ask.girl = family[2];
        Play(task, StartTasks()[1]);
        TutorialManager tutorial = Object.FindObjectOfType<TutorialManager>();

        WalkAndAsk();
        // Dad at z = 3 is reached first, then the boy at 6 and the girl at 9, which gives the
        // order of the three lines checked.
        Assert.Equal("Bring steak, but do take care of budget...", tutorial.Dialog_Text.text);
        Engine.Run(1);
        Object.FindObjectOfType<AskForGroceryTask>().GroceryAsked("Ask_Girl");
        Engine.Run(3);
        // The dialog box is hidden again four seconds after the first line.
        Assert.False(tutorial.Dialog.transform.GetChild(0).gameObject.activeSelf);
        WalkAndAsk();
        Assert.Equal("I want Nutella... <3", tutorial.Dialog_Text.text);
        Engine.Run(3.5f);
        Object.FindObjectOfType<AskForGroceryTask>().GroceryAsked("Ask_Boy");
        Engine.Run(3);
        Assert.Equal("AskForGrocery(Clone)", CurrentTask);
        WalkAndAsk();
        Assert.Equal("Please bring chocolates and candies... :P", tutorial.Dialog_Text.text);
        // The player stays busy after the last ask until the task hands over, and is free again
        // afterwards.
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 6));
        Assert.True(ReachTests.MovedOnOnce());
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.Empty(Engine.Errors);
    }
}
