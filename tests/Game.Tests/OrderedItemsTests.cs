/*
 * Checks that CleanHouse hands out its objectives strictly in list order: the toy at z 6, then the
 * box at z 9, and only then the cup at z 3, whose pickup moves the quest on exactly once.
 * CleanHouseTask builds one task from two CarryTests drop-item prefabs. The cup is moved under the
 * first prefab, and every objective after the first starts with its collider and marker off. The
 * test then steers the player with axis input, taps and sent messages, and checks positions and
 * the current task at each stage.
 */
using UnityEngine;
using Xunit;

/// <summary>Ordered item list.</summary>
public class OrderedItemsTests : World
{
    /// <summary>Clean the house: pick the toy (z 6), put it in the box (z 9), then pick the cup (z 3);
    /// each objective's collider and marker wait for its turn, as the Inspector leaves them.</summary>
    static QuestSystem.Task CleanHouseTask()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("Toy", 6, 9);
        GameObject prefab = task.TaskPrefab;
        // The toy's own DropTask is switched off, so the drop checked later must land at the
        // groundPosition set on the next line, (0, 0.5, 9).
        prefab.transform.Find("Toy").GetComponent<DropTask>().enabled = false;
        prefab.transform.Find("Toy").GetComponent<PickableItemStats>().groundPosition = new Vector3(0, 0.5f, 9);
        // Only the cup's transform is taken from the second prefab and reparented, so both items
        // belong to the first task prefab.
        Transform cup = CarryTests.DropItemTask("Cup", 3).TaskPrefab.transform.Find("Cup");
        cup.SetParent(prefab.transform);
        var house = prefab.AddComponent<CleanHouse>();
        // Index order is the play order: 0 toy, 1 drop place, 2 cup.
        house.levelObjectives = new[] { prefab.transform.Find("Toy").gameObject, prefab.transform.Find("DropPlace").gameObject, cup.gameObject };
        // Starting at 1 leaves only the toy live. GetChild(0) takes each later objective's first
        // child as its marker.
        for (int i = 1; i < 3; i++)
        {
            house.levelObjectives[i].GetComponent<BoxCollider>().enabled = false;
            house.levelObjectives[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        return task;
    }

    [Fact]
    public void TheItemsAreTakenInTheirOrderAndTheLastCompletesTheTaskOnce()
    {
        CarryTests.PlayCarry(CleanHouseTask(), StartTasks()[1]);
        GameObject toy = GameObject.Find("Toy");
        Engine.SetAxis("Vertical", 1);
        // Walking forward passes the cup at z 3 first. Reaching z 4.5 without the pickup prompt
        // shows that the cup is not yet interactable.
        Assert.True(RunUntil(() => CarryTests.PickupShown || Player.transform.position.z > 4.5f, 10));
        Assert.False(CarryTests.PickupShown);
        CarryTests.PickUp();
        Assert.Same(toy, Player.GetComponent<InteractionManager>().ToPickUp);
        CarryTests.DropAtPlace();
        Assert.Equal(new Vector3(0, 0.5f, 9), toy.transform.position);
        // Dropping the toy in the box must not end the task, because the cup is still due.
        Assert.Equal("CarryToy(Clone)", CurrentTask);
        Engine.SetAxis("Vertical", -1);
        // Walking back toward the cup, the prompt is expected within 40 s now that the cup's turn
        // has come.
        Assert.True(RunUntil(() => CarryTests.PickupShown, 40));
        Engine.SetAxis("Vertical", 0);
        Assert.True(Scenes.Tap("pickup"));
        Engine.Run(1);
        // SetPicked and then PickInHand push the cup's pickup on before the single advance is
        // checked.
        Player.SendMessage("SetPicked");
        Player.SendMessage("PickInHand");
        Assert.True(ReachTests.MovedOnOnce());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnAPicnicAUseShowsThePicnicSpotAndSendsTheFamilyAhead()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("Basket", 6);
        GameObject prefab = task.TaskPrefab;
        prefab.tag = "Picnic";
        prefab.AddComponent<CleanHouse>().levelObjectives = new[] { prefab.transform.Find("Basket").gameObject };
        var picnic = prefab.AddComponent<Picnic>();
        picnic.Traget = Scenes.Child(prefab, "PicnicSpot");
        picnic.Traget.SetActive(false);
        picnic.CarTarget = Scenes.Child(prefab, "CarTarget");
        picnic.kidBoy = Scenes.Child(prefab, "Kid");
        picnic.pet = Scenes.Child(prefab, "Dog");
        GameObject car = Scenes.Child(prefab, "Car");
        car.tag = "UseItem";
        car.transform.position = new Vector3(0, 0.5f, 3);
        car.AddComponent<BoxCollider>().isTrigger = true;
        Scenes.Child(car, "glow");
        CarryTests.PlayCarry(task, StartTasks()[1]);
        Assert.Null(GameObject.Find("DadCar"));
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Scenes.Tap("use"), 5));
        Assert.NotNull(GameObject.Find("PicnicSpot"));
        Assert.Null(GameObject.Find("CarTarget"));
        Assert.Null(GameObject.Find("Kid"));
        Assert.Null(GameObject.Find("Dog"));
        CarryTests.PickUp();
        Assert.True(ReachTests.MovedOnOnce());
        Assert.Empty(Engine.Errors);
    }
}
