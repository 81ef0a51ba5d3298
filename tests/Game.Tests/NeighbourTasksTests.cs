/*
 * Errand tests for neighbours and the old man, built with ErrandWorld helpers. Errands puts a
 * neighbour at the door who asks for one of three goods lying around the player. Serve reads which
 * good is wanted from the dialog and brings either that good or the next one. The tests check that
 * the right good completes the task once and the wrong good fails the level once. The last theory
 * runs the toolbox hand-over for two neighbour classes, one after the other.
 */
using UnityEngine;
using Xunit;

/// <summary>Old man and neighbours: NeighbourTasks with Level8Manager, NeighbourTask with NpcWalk, OldManStuff.</summary>
public class NeighbourTasksTests : ErrandWorld
{
    /// <summary>
    /// Goods and Shelf are parallel: Goods[i] lies at Shelf[i], to the left, right and behind the
    /// origin, and the door is ahead at z 6.
    /// </summary>
    static readonly string[] Goods = { "Bulb", "Food", "Drinks" };
    static readonly Vector3[] Shelf = { new Vector3(-4, 0.5f, 0), new Vector3(4, 0.5f, 0), new Vector3(0, 0.5f, -4) };
    static readonly Vector3 Door = new Vector3(0, 0, 6);

    /// <summary>A neighbour at the door who wants one of three goods lying around the player.</summary>
    static QuestSystem.Task Errands()
    {
        QuestSystem.Task task = Errand("Neighbours", out GameObject prefab);
        var manager = prefab.AddComponent<Level8Manager>();
        manager.items = new PickableItemStats[3];
        for (int i = 0; i < 3; i++) manager.items[i] = Item(prefab, Goods[i], Shelf[i]);
        var neighbour = Spot(prefab, "Neighbour", Door).AddComponent<NeighbourTasks>();
        // The neighbour's list holds only himself.
        neighbour.neighbours = new[] { neighbour };
        return task;
    }

    /// <summary>Asks the neighbour with empty hands, brings the wanted good (or the next one), and hands it over.</summary>
    static void Serve(bool right)
    {
        Use(Door);
        // The wanted good is found by matching the request line. If nothing matches, the index is
        // −1 and the assert fails, showing the dialog.
        int wanted = System.Array.FindIndex(Goods, g => Dialog == "Sir can you please get me " + g);
        Assert.True(wanted >= 0, Dialog);
        // A wrong delivery takes the next good: if Drinks (index 2) is wanted, Bulb (index 0) is
        // brought.
        int brought = right ? wanted : (wanted + 1) % 3;
        PickUp(Shelf[brought]);
        Use(Door);
        Assert.Null(Player.GetComponent<InteractionManager>().ToPickUp);
        // After the hand-over the player holds nothing, and the good is found back at its shelf
        // spot.
        Assert.Equal(Shelf[brought], GameObject.Find(Goods[brought]).transform.position);
    }

    [Fact]
    public void TheWantedGoodHandedToTheNeighbourCompletesTheTaskOnce()
    {
        PlayErrand(Errands(), StartTasks()[1]);
        Serve(true);
        Assert.Equal("Thanks a lot Sir...", Dialog);
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AWrongGoodIsThankedButLosesTheLevel()
    {
        PlayErrand(Errands());
        Serve(false);
        Assert.Equal("This is not what I require, but thanks anyway.  :( ", Dialog);
        Engine.Run(10);
        // The level fails exactly once and never completes.
        Assert.Equal(1, LevelEnds("failed"));
        Assert.Equal(0, LevelEnds("complete"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The toolbox carried into the neighbour's (or the old man's) reach goes to his hand, once.</summary>
    [Theory]
    [InlineData(typeof(NeighbourTask))]
    [InlineData(typeof(OldManStuff))]
    public void TheToolboxCarriedToTheNeighbourIsTakenAndCompletesTheTaskOnce(System.Type neighbourClass)
    {
        QuestSystem.Task task = Errand("Toolbox", out GameObject prefab);
        Item(prefab, "Toolbox", Shelf[0]);
        GameObject neighbour = Spot(prefab, "Neighbour", Door, "Untagged");
        neighbour.AddComponent<Animator>();
        neighbour.AddComponent<NpcWalk>();
        // The tool's placement is a Hand child of the neighbour, so the taken toolbox ends up
        // under Hand and the check two levels up finds Neighbour.
        Scenes.Set(neighbour.AddComponent(neighbourClass), "ToolPlacement", Scenes.Child(neighbour, "Hand").transform);
        PlayErrand(task, StartTasks()[1]);
        PickUp(Shelf[0]);
        Assert.True(WalkTo(Door, 2));
        Assert.Equal("Neighbour", GameObject.Find("Toolbox").transform.parent.parent.name);
        // The animator state is "Pick" for NeighbourTask and "pick" for OldManStuff.
        Assert.Equal(neighbourClass == typeof(NeighbourTask) ? "Pick" : "pick", Engine.AnimatorState(GameObject.Find("Neighbour").GetComponent<Animator>()));
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }
}
