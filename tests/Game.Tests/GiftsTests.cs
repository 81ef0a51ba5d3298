/*
 * Builds the five-gift prefab by hand and carries each gift to its place in turn with the carry
 * helpers. Only gift 0 starts with the PickupItem tag and a lit glow, so Level11bManager has to
 * pass the tag on for the order to hold. A place glows while its gift is held and goes dark once
 * the gift is parented to it. The task must stay current after every drop and move on to
 * GoToTennisCourt only after the fifth.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 11b: five gifts carried to their places in order.</summary>
public class GiftsTests : World
{
    /// <summary>
    /// Null when no task is current, so the RunUntil check below can safely poll it.
    /// </summary>
    static string Task { get { var task = Object.FindObjectOfType<QuestSystem>().currentTask; return task ? task.name : null; } }

    [Fact]
    public void FiveGiftsCarriedInOrderEndTheTaskOnce()
    {
        GameObject prefab = Engine.Prefab("Gifts");
        var manager = prefab.AddComponent<Level11bManager>();
        manager.items = new GameObject[5];
        manager.targets = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject target = manager.targets[i] = Scenes.Child(prefab, "GiftPlace" + i);
            target.tag = "dropPlace";
            target.transform.position = new Vector3(0, 0.5f, 6 + 6 * i);
            target.AddComponent<BoxCollider>().isTrigger = true;
            Scenes.Child(target, "glow").SetActive(false);
            GameObject gift = manager.items[i] = Scenes.Child(prefab, "Gift" + i);
            gift.tag = i == 0 ? "PickupItem" : "Untagged";
            // Gift i sits at z = 3 + 6i and its place at z = 6 + 6i; for example gift 1 is at 9
            // and place 1 at 12, so the player meets each gift just before its place.
            gift.transform.position = new Vector3(0, 0.5f, 3 + 6 * i);
            gift.AddComponent<BoxCollider>().isTrigger = true;
            Scenes.Child(gift, "glow").SetActive(i == 0);
            gift.AddComponent<DropTask>().DropPosition = target.transform;
        }
        Scenes.Child(prefab, "CamPosition1");
        prefab.AddComponent<LevelTargets>().targets = new[] { manager.items[0].transform };
        // The task is built directly with an empty CamPosition list, instead of being made by the
        // Scenes helper.
        var task = new QuestSystem.Task { TaskPrefab = prefab, TaskText = "Give the gifts.", CamPosition = new System.Collections.Generic.List<Transform>() };
        CarryTests.PlayCarry(task, StartTasks()[1]);
        for (int i = 0; i < 5; i++)
        {
            GameObject gift = GameObject.Find("Gift" + i), place = GameObject.Find("GiftPlace" + i);
            CarryTests.PickUp();
            Assert.Same(Player.GetComponent<HandPosition>().RightHand, gift.transform.parent);
            Assert.True(place.transform.GetChild(0).gameObject.activeSelf);
            CarryTests.DropAtPlace();
            Assert.Same(place.transform, gift.transform.parent);
            Assert.False(place.transform.GetChild(0).gameObject.activeSelf);
            // A 2.5-second pause after each drop checks the task has not moved on before all five
            // gifts are placed.
            Engine.Run(2.5f);
            Assert.Equal("Gifts(Clone)", Task);
        }
        Assert.True(RunUntil(() => Task == "GoToTennisCourt(Clone)", 10));
        Engine.Run(3);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
        Assert.Empty(Engine.Errors);
    }
}
