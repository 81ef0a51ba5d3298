/*
 * Plays three shopping tasks: persuading Dad to go shopping while the TV is on, filling a basket
 * from ten shelf items and paying at the counter, and ticking items off a two-item list. Thing
 * builds a trigger child at x 0 and a given z, so each step lies on the straight line the player
 * walks with the Vertical axis. WalkAndTap walks until a named button appears, taps it, and fails
 * the test if that takes more than 20 seconds. Each test then checks positions, dialog text, and
 * that the task moves on only once.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Shopping trip.</summary>
public class ShoppingTests : World
{
    static GameObject Thing(GameObject prefab, string name, string tag, float z, bool on = true)
    {
        GameObject thing = Scenes.Child(prefab, name);
        thing.tag = tag;
        thing.transform.position = new Vector3(0, 0.5f, z);
        thing.AddComponent<BoxCollider>().isTrigger = true;
        // With on false the trigger starts disabled; the TV switch and the counter are built this
        // way.
        thing.GetComponent<BoxCollider>().enabled = on;
        return thing;
    }

    /// <summary>Walks on until this button shows and taps it.</summary>
    static void WalkAndTap(string button)
    {
        Engine.SetAxis("Vertical", 1);
        // RunUntil stops as soon as Tap succeeds, so the axis is released right after the tap.
        Assert.True(RunUntil(() => Scenes.Tap(button), 20));
        Engine.SetAxis("Vertical", 0);
    }

    [Fact]
    public void AskedToShopDadWaitsForTheTvToGoOffThenFollows()
    {
        QuestSystem.Task task = Scenes.Task("ShoppingTrip", "Go shopping with Dad.", new Vector3(0, 0, 40), typeof(AudioSource));
        GameObject prefab = task.TaskPrefab;
        var tv = Scenes.Child(prefab, "TV").AddComponent<TvTask>();
        tv.gameObject.AddComponent<AudioSource>();
        tv.TvImage = Scenes.Child(tv.gameObject, "Screen");
        tv.TvImage.SetActive(false);
        GameObject dad = Scenes.Child(prefab, "Dad");
        dad.transform.position = new Vector3(4, 0, 0);
        dad.AddComponent<Animator>();
        dad.AddComponent<NavMeshAgent>().enabled = false;
        dad.AddComponent<NPCFollow>();
        var shopping = Thing(prefab, "ShoppingList", "UseItem", 3).AddComponent<ShoppingTask>();
        shopping.Dad = dad;
        // The switch at z 7 lies past the list at z 3, so the second walk-and-tap reaches it after
        // the first.
        shopping.tvSwitch = Thing(prefab, "TvSwitch", "UseItem", 7, false);
        shopping.tvSwitch.AddComponent<TvSwitch>();
        shopping.pos1 = Thing(prefab, "pos1", "Untagged", 3);
        shopping.pos2 = Thing(prefab, "pos2", "Untagged", 9);
        // Thing places everything at x 0, so both positions are moved to x 4, Dad's column, and
        // then deactivated.
        shopping.pos1.transform.position = new Vector3(4, 0, 3);
        shopping.pos2.transform.position = new Vector3(4, 0, 9);
        shopping.pos1.SetActive(false);
        shopping.pos2.SetActive(false);
        Play(task, StartTasks()[1]);
        dad = GameObject.Find("Dad");
        GameObject screen = Object.FindObjectOfType<TvTask>().TvImage;
        Assert.True(screen.activeSelf);

        // The first use is at the shopping list; 3 seconds later Dad must stand exactly on pos1.
        WalkAndTap("use");
        Engine.Run(3);
        Assert.Equal(new Vector3(4, 0, 3), dad.transform.position);
        WalkAndTap("use");
        // The second use is at the TV switch: Dad must come within 0.3 of pos2, and the screen
        // must be off.
        Assert.True(RunUntil(() => Vector3.Distance(dad.transform.position, new Vector3(4, 0, 9)) < 0.3f, 6));
        Assert.False(screen.activeSelf);
        Engine.Run(6);
        // The player walks forward for 4 seconds; Dad ending within 1.5 of the player shows that
        // he follows.
        Engine.SetAxis("Vertical", 1);
        Engine.Run(4);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(2);
        Assert.True(Vector3.Distance(Player.transform.position, dad.transform.position) < 1.5f);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The shop: a doorway (z 2), the basket (z 4), ten items on the shelves (z 6 to 28.5, the
    /// ninth a bad choice) and the counter (z 31), which opens when the basket is full.</summary>
    static QuestSystem.Task Shop()
    {
        QuestSystem.Task task = Scenes.Task("Shop", "Buy the groceries.", new Vector3(0, 0, 60), typeof(AudioSource));
        GameObject prefab = task.TaskPrefab;
        var doorway = Thing(prefab, "Doorway", "Untagged", 2).AddComponent<DoorwayScript>();
        doorway.kitchen = Scenes.Child(prefab, "Kitchen");
        doorway.kitchen.SetActive(false);
        var basket = Thing(prefab, "shopping_basket", "PickupItem", 4).AddComponent<ShoppingBasket>();
        basket.Items = Scenes.Child(basket.gameObject, "Items");
        // The counter at z 31 starts with its trigger disabled and lies beyond the last item at z
        // 28.5.
        var counter = Thing(prefab, "Counter", "Untagged", 31, false).AddComponent<GroceryCounter>();
        counter.doorway = doorway.gameObject;
        counter.shop = Scenes.Child(prefab, "Shelves");
        basket.counter = counter.gameObject;
        // Items are spaced 2.5 apart from z 6: k 0 is at 6 and k 9 at 6 + 22.5 = 28.5; only k 8 is
        // named Bad_.
        for (int k = 0; k < 10; k++) Thing(prefab, (k == 8 ? "Bad_" : "Good_") + k, "PickupItem", 6 + 2.5f * k);
        return task;
    }

    [Fact]
    public void TheBasketFilledAndPaidForEndsTheTripOnceOnTheWayOut()
    {
        CarryTests.PlayCarry(Shop(), StartTasks()[1]);
        Text dialog = Object.FindObjectOfType<TutorialManager>().Dialog_Text;
        WalkAndTap("pickup");
        Engine.Run(1);
        // The basket pickup is followed by the ShoppingTask message, and each shelf item by
        // PickInHand once the hold animation is playing.
        Player.SendMessage("ShoppingTask");
        for (int k = 0; k < 10; k++)
        {
            WalkAndTap("pickup");
            Engine.Run(1);
            Assert.Equal("PickAndHoldItem", Engine.AnimatorState(Player.GetComponent<Animator>()));
            Player.SendMessage("PickInHand");
            // Only the ninth item, k 8, must give the bad-choice line, yet all ten still end up in
            // the basket, as the child count of 10 shows.
            if (k == 8) Assert.Equal("Bad choice!!  Item not required..  :(", dialog.text);
        }
        Assert.Equal("All items purchased...  Now go back to the Counter...", dialog.text);
        Assert.Equal(10, GameObject.Find("Items").transform.childCount);
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, GameObject.Find("shopping_basket").transform.parent);
        Engine.SetAxis("Vertical", 1);
        // Walking on towards the counter must bring up the kitchen and remove the shelves.
        Assert.True(RunUntil(() => GameObject.Find("Kitchen") != null, 10));
        Assert.Null(GameObject.Find("Shelves"));
        Engine.SetAxis("Vertical", -1);
        // The player then walks back past the doorway at z 2 until z falls below 1, with up to 90
        // seconds allowed, before the task is checked to move on once.
        Assert.True(RunUntil(() => Player.transform.position.z < 1, 90));
        Engine.SetAxis("Vertical", 0);
        Assert.True(ReachTests.MovedOnOnce());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeavingTheShopUnpaidShowsAHintAndTheTripGoesOn()
    {
        Play(Shop(), StartTasks()[1]);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(2.5f);
        Engine.SetAxis("Vertical", -1);
        Assert.True(RunUntil(() => Player.transform.position.z < 0.5f, 20));
        Engine.SetAxis("Vertical", 0);
        // Going back out through the doorway without paying must show this hint; 4 seconds later
        // the shop task is still current.
        Assert.StartsWith("You have either not bought all items", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
        Engine.Run(4);
        Assert.Equal("Shop(Clone)", CurrentTask);
    }

    [Fact]
    public void EachItemOnTheShoppingListIsTickedOffAndTheLastCompletesTheTaskOnce()
    {
        QuestSystem.Task task = CarryTests.DropItemTask("Milk", 3, 50);
        // Bread is taken from a second task and reparented into this one, so both items are in one
        // prefab at z 3 and z 7.
        CarryTests.DropItemTask("Bread", 7).TaskPrefab.transform.Find("Bread").SetParent(task.TaskPrefab.transform);
        // itemsToBuy matches the two items, so after the first pickup the task is still the milk
        // task, and only the second pickup moves it on.
        task.TaskPrefab.AddComponent<Purchasing>().itemsToBuy = 2;
        CarryTests.PlayCarry(task, StartTasks()[1]);
        Object.FindObjectOfType<References>().CheckBasket2 = true;
        CarryTests.PickUp();
        Assert.Equal("CarryMilk(Clone)", CurrentTask);
        CarryTests.PickUp();
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, GameObject.Find("Bread").transform.parent);
        Assert.True(ReachTests.MovedOnOnce());
        Assert.Empty(Engine.Errors);
    }
}
