using UnityEngine;
using Xunit;

/// <summary>Scene helpers for the kitchen and party jobs: a task prefab whose objects
/// stand along the player's path, and the player's walk, pick, drop and use steps.</summary>
public abstract class Kitchen : World
{
    /// <summary>A child of the prefab at this z, with a trigger box and the given tag.</summary>
    protected static GameObject Spot(GameObject parent, string name, string tag, float z)
    {
        GameObject spot = Scenes.Child(parent, name);
        spot.tag = tag;
        spot.transform.position = new Vector3(0, 0.5f, z);
        spot.AddComponent<BoxCollider>().isTrigger = true;
        return spot;
    }

    /// <summary>An item picked with the ground clip, with its glow and a DropTask onto the place.</summary>
    protected static GameObject Pickable(GameObject parent, string name, float z, Transform place)
    {
        GameObject item = Spot(parent, name, "PickableItem", z);
        Scenes.Child(item, "glow");
        var stats = item.AddComponent<PickableItemStats>();
        stats.animationPickKeyName = "PickAndHoldItem";
        stats.animationDropKeyName = "PickAndHoldIteRev";
        stats.groundPosition = item.transform.position;
        if (place) item.AddComponent<DropTask>().DropPosition = place;
        return item;
    }

    /// <summary>The task of this prefab, then the start's last task.</summary>
    protected static void PlayKitchen(GameObject prefab)
    {
        prefab.AddComponent<LevelTargets>().targets = new[] { prefab.transform };
        Scenes.Child(prefab, "CamPosition1");
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(new[] { new QuestSystem.Task { TaskPrefab = prefab, TaskText = prefab.name, CamPosition = new System.Collections.Generic.List<Transform>() }, StartTasks()[1] });
            GameObject dad = Object.FindObjectOfType<References>().players[0];
            dad.GetComponent<HandPosition>().RightHand = Scenes.Child(dad, "RightHand").transform;
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }

    /// <summary>Walks along the path (+z, or back) for a while.</summary>
    protected static void Walk(float seconds, bool back = false)
    {
        Player.transform.rotation = Quaternion.Euler(0, back ? 180 : 0, 0);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(seconds);
        Engine.SetAxis("Vertical", 0);
    }

    /// <summary>Turns to the path (+z) as a player steers, walks until the button shows, then stops.</summary>
    protected static void WalkTo(string button, bool back = false)
    {
        Player.transform.rotation = Quaternion.Euler(0, back ? 180 : 0, 0);
        Engine.SetAxis("Vertical", 1);
        bool shown = RunUntil(() => GameObject.Find(button) != null, 15);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(0.2f);
        Assert.True(shown, button + " not shown at " + Player.transform.position);
    }

    /// <summary>Walks to the item, presses Pickup and sends the pick clip's events.</summary>
    protected static void PickUp(bool back = false)
    {
        WalkTo("pickup", back);
        Assert.True(Scenes.Tap("pickup"));
        Engine.Run(0.5f);
        Player.SendMessage("SetPicked");
        Player.SendMessage("PickInHand");
    }

    /// <summary>Walks to the drop place, presses Pickup and sends the drop clip's event.</summary>
    protected static void DropAtPlace(bool back = false)
    {
        WalkTo("pickup", back);
        Assert.True(Scenes.Tap("pickup"));
        Engine.Run(0.5f);
        Player.SendMessage("PickInHand");
    }

    /// <summary>Walks until the Use button shows and presses it.</summary>
    protected static void Use(bool back = false)
    {
        WalkTo("use", back);
        Assert.True(Scenes.Tap("use"));
    }
}
