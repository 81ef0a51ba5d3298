/*
 * Level 12 persuasion tests, plus helpers other test classes call. TaskPrefab builds a minimal
 * QuestSystem task. UseItem places a Use trigger at x 0 and a given z. WalkAndUse walks until the
 * Use button shows and then taps it. The Dad test runs with Dad and the antenna swapped: asking
 * Dad before the antenna gives a refusal and a second visit. The Mom test chains a carry task into
 * an ask task, with Level12aManager built after play starts.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 12: persuade a parent to go out (Level12aManager, Level12bManager).</summary>
public class PersuadeTests : World
{
    /// <summary>An empty task prefab, as QuestSystem needs it.</summary>
    internal static QuestSystem.Task TaskPrefab(string name)
    {
        GameObject prefab = Engine.Prefab(name);
        Scenes.Child(prefab, "CamPosition1");
        prefab.AddComponent<LevelTargets>().targets = new Transform[0];
        // CamPosition is an empty list rather than null, and the targets array is empty in the
        // same way.
        return new QuestSystem.Task { TaskPrefab = prefab, TaskText = name, CamPosition = new System.Collections.Generic.List<Transform>() };
    }

    /// <summary>An object the Use button acts on, a trigger on the player's way.</summary>
    internal static GameObject UseItem(GameObject parent, string name, float z)
    {
        // With a null parent the item is a root object, as Mom is in the Mom test.
        GameObject item = parent != null ? Scenes.Child(parent, name) : new GameObject(name);
        item.tag = "UseItem";
        item.transform.position = new Vector3(0, 0.5f, z);
        item.AddComponent<BoxCollider>().isTrigger = true;
        return item;
    }

    /// <summary>Walks forward (or back) until the Use button shows, then taps it.</summary>
    internal static void WalkAndUse(float vertical = 1)
    {
        Engine.SetAxis("Vertical", vertical);
        // Up to 15 s is allowed for the Use button to appear. The axis is zeroed before the tap,
        // so the player stops at the item.
        Assert.True(RunUntil(() => GameObject.Find("use") != null, 15));
        Engine.SetAxis("Vertical", 0);
        Assert.True(Scenes.Tap("use"));
    }

    /// <summary>
    /// Gives the live task clone's name, or null when QuestSystem has no current task.
    /// </summary>
    static string Task { get { var task = Object.FindObjectOfType<QuestSystem>().currentTask; return task ? task.name : null; } }

    static string Said { get { return Object.FindObjectOfType<TutorialManager>().Dialog_Text.text; } }

    /// <summary>Asked before the antenna is down, Dad refuses and can be asked again once it is.</summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DadGoesOutOnlyOnceTheAntennaIsDown(bool antennaFirst)
    {
        QuestSystem.Task task = TaskPrefab("PersuadeDad");
        var manager = task.TaskPrefab.AddComponent<Level12bManager>();
        // The z values swap: with antennaFirst the antenna is at 3 and Dad at 6, otherwise Dad is
        // at 3 and the antenna at 6.
        manager.Dad = UseItem(task.TaskPrefab, "DAD", antennaFirst ? 6 : 3).AddComponent<Animator>();
        manager.Antenna = UseItem(task.TaskPrefab, "tv_antenna", antennaFirst ? 3 : 6).AddComponent<Animator>();
        // The antenna's Animator starts disabled and is expected to be enabled once the antenna
        // has been used.
        manager.Antenna.enabled = false;
        manager.TV = Scenes.Child(task.TaskPrefab, "TV");
        Play(task, StartTasks()[1]);
        WalkAndUse();
        if (!antennaFirst)
        {
            Engine.Run(2.5f);
            Assert.Equal("Not now! Can't you see I'm watching TV. ", Said);
            Engine.Run(2);
            WalkAndUse();
        }
        Assert.False(GameObject.Find("TV"));
        Assert.True(GameObject.Find("tv_antenna").GetComponent<Animator>().enabled);
        Engine.Run(2);
        // The last visit is forward when Dad is further on (z 6) and backward when he stands
        // behind the antenna (z 3).
        WalkAndUse(antennaFirst ? 1 : -1);
        Engine.Run(2.5f);
        Assert.Equal("Alright, let's go...", Said);
        Assert.Equal("PersuadeDad(Clone)", Task);
        AssertMovedOnOnce();
    }

    [Fact]
    public void MomGoesOutOnceHerBookIsHidden()
    {
        QuestSystem.Task hide = TaskPrefab("HideBook");
        GameObject book = Scenes.Child(hide.TaskPrefab, "Book");
        book.tag = "PickupItem";
        book.transform.position = new Vector3(0, 0.5f, 3);
        book.AddComponent<BoxCollider>().isTrigger = true;
        GameObject place = Scenes.Child(hide.TaskPrefab, "HidingPlace");
        place.tag = "dropPlace";
        place.transform.position = new Vector3(0, 0.5f, 6);
        place.AddComponent<BoxCollider>().isTrigger = true;
        book.AddComponent<DropTask>().DropPosition = place.transform;
        CarryTests.PlayCarry(hide, TaskPrefab("AskMom"), StartTasks()[1]);
        // The Level12 manager is created only after play starts, with Mom as a root Use trigger at
        // z 9.
        var manager = new GameObject("Level12").AddComponent<Level12aManager>();
        manager.Mom = UseItem(null, "Mom", 9).AddComponent<Animator>();
        manager.book = Scenes.Child(manager.gameObject, "BookOnShelf");
        manager.bookInHand = Scenes.Child(manager.gameObject, "BookInHand");
        CarryTests.PickUp();
        CarryTests.DropAtPlace();
        // Dropping the book at the hiding place must move the quest on to AskMom within 10 s.
        Assert.True(RunUntil(() => Task == "AskMom(Clone)", 10));
        WalkAndUse();
        Engine.Run(2.5f);
        Assert.Equal("Oh alright, Let's go... ", Said);
        Assert.True(RunUntil(() => Task == "GoToTennisCourt(Clone)", 10));
        Assert.Empty(Engine.Errors);
    }
}
