using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The base of the errand tests: the gameplay scene with the player's hand set, walking to a
/// place, picking up an item as its clip would, and what the quest system shows.</summary>
public abstract class ErrandWorld : World
{
    /// <summary>The gameplay scene, with the right hand the Inspector sets on the Dad prefab.</summary>
    protected static void PlayErrand(params QuestSystem.Task[] tasks) { PlayErrand(null, tasks); }

    /// <summary>The same, with more fields of References set as the job's scene has them.</summary>
    protected static void PlayErrand(System.Action<References> inspector, params QuestSystem.Task[] tasks)
    {
        Scenes.RegisterGameplay(tasks);
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(tasks);
            References refs = Object.FindObjectOfType<References>();
            GameObject dad = refs.players[0];
            dad.GetComponent<HandPosition>().RightHand = Scenes.Child(dad, "RightHand").transform;
            inspector?.Invoke(refs);
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }

    /// <summary>A task prefab with its camera point; the job's objects are added to it.</summary>
    protected static QuestSystem.Task Errand(string name, out GameObject prefab)
    {
        prefab = Engine.Prefab(name);
        Scenes.Child(prefab, "CamPosition1").transform.localPosition = new Vector3(0, 5, -5);
        prefab.AddComponent<LevelTargets>().targets = new Transform[0];
        return new QuestSystem.Task { TaskPrefab = prefab, TaskText = name, CamPosition = new System.Collections.Generic.List<Transform>() };
    }

    /// <summary>An object in the task prefab with a trigger of the given size and tag.</summary>
    protected static GameObject Spot(GameObject parent, string name, Vector3 place, string tag = "UseItem", float size = 2)
    {
        GameObject spot = Scenes.Child(parent, name);
        spot.tag = tag;
        spot.transform.position = place;
        var box = spot.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(size, size, size);
        return spot;
    }

    /// <summary>An item the player picks up and carries in the right hand (its first child is its glow).</summary>
    protected static PickableItemStats Item(GameObject parent, string name, Vector3 place, bool rolls = false)
    {
        GameObject item = Scenes.Child(parent, name);
        // A ball's solid body comes first: it stays on in the hand, where the pickup trigger is off.
        if (rolls) item.AddComponent<SphereCollider>().radius = 0.2f;
        item.tag = "PickableItem";
        item.transform.position = place;
        item.AddComponent<BoxCollider>().isTrigger = true;
        Scenes.Child(item, "glow");
        var stats = item.AddComponent<PickableItemStats>();
        stats.animationTypeForPickItem = AnimationType.Trigger;
        stats.animationPickKeyName = "PickAndHoldItem";
        stats.animationTypeForDropItem = AnimationType.Trigger;
        stats.animationDropKeyName = "PickAndHoldIteRev";
        stats.groundPosition = place;
        stats.groundRotation = Quaternion.identity;
        return stats;
    }

    /// <summary>Steers with the joystick to the place and stops there.</summary>
    protected static bool WalkTo(Vector3 place, float within = 0.6f)
    {
        bool there = RunUntil(() =>
        {
            Vector3 to = place - Player.transform.position;
            to.y = 0;
            if (to.magnitude < within) return true;
            float turn = Mathf.DeltaAngle(Player.transform.eulerAngles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
            Engine.SetAxis("Horizontal", Mathf.Clamp(turn / 10, -1, 1));
            Engine.SetAxis("Vertical", Mathf.Abs(turn) < 30 ? 1 : 0);
            return false;
        }, 30);
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(0.2f);
        return there;
    }

    /// <summary>Walks to the item, presses Pickup and sends the pick clip's events.</summary>
    protected static void PickUp(Vector3 place)
    {
        Assert.True(WalkTo(place));
        Assert.True(Scenes.Tap("pickup"));
        Engine.Run(0.5f);
        Player.SendMessage("SetPicked");
        Engine.Run(0.5f);
        Player.SendMessage("PickInHand");
    }

    /// <summary>Walks to the place and presses Use.</summary>
    protected static void Use(Vector3 place)
    {
        Assert.True(WalkTo(place));
        Assert.True(Scenes.Tap("use"));
    }

    /// <summary>Runs until the start's second task is on, then a while more: the job's task completed exactly once.</summary>
    protected static void AdvancedOnce(float after = 5)
    {
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 10));
        Engine.Run(after);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
    }


    protected static string Dialog { get { return SingletonForScripts<TutorialManager>.Instance.Dialog_Text.text; } }

    /// <summary>How often the level's end was logged: "complete" or "failed".</summary>
    protected static int LevelEnds(string how) { return Engine.Log.Count(line => line == "Level 29 " + how); }
}
