/*
 * Builds one task that holds several items and their drop places, adds the level's drop components
 * for the item set, then plays it. For each item the player picks it up, carries it to its place
 * and waits. The test then expects no glow left active, the task to have moved on exactly once,
 * and no engine errors. Drops builds the extra item and place pairs in their own prefabs and moves
 * them into the first task's prefab.
 */
using UnityEngine;
using Xunit;

/// <summary>Drop items at their targets.</summary>
public class DropTests : World
{
    /// <summary>One task of several drops along the path: item k at z 3+6k, its drop place at z 6+6k
    /// (the ground pose, which the player faces while dropping, is further on).</summary>
    static QuestSystem.Task Drops(params string[] items)
    {
        // The first pair keeps its own prefab, with the item at z 3 and its place at z 6.
        QuestSystem.Task task = CarryTests.DropItemTask(items[0], 3, 6);
        for (int k = 1; k < items.Length; k++)
        {
            // Each later pair gets its own task prefab, and only its item and DropPlace are moved
            // into the first one; k = 1 puts the item at z 9 and its place at z 12.
            GameObject part = CarryTests.DropItemTask(items[k], 3 + 6 * k, 6 + 6 * k).TaskPrefab;
            part.transform.Find(items[k]).SetParent(task.TaskPrefab.transform);
            // The first prefab ends up with one child named DropPlace per item, all with the same
            // name.
            part.transform.Find("DropPlace").SetParent(task.TaskPrefab.transform);
        }
        // Passing true also reaches inactive items. z 100 lies past every drop place; six items
        // put the last place at z 36.
        foreach (PickableItemStats item in task.TaskPrefab.GetComponentsInChildren<PickableItemStats>(true))
            item.groundPosition = new Vector3(0, 0.5f, 100);
        return task;
    }

    /// <summary>The DropTasks of these items put them on one spot that carries this component.</summary>
    static T OnOneSpot<T>(GameObject prefab, params string[] items) where T : Component
    {
        // The spot is named after the component type, for example "ChipsPlace".
        GameObject spot = Scenes.Child(prefab, typeof(T).Name);
        // Several items now share this one spot as their DropPosition, in place of their own
        // DropPlace.
        foreach (string item in items) prefab.transform.Find(item).GetComponent<DropTask>().DropPosition = spot.transform;
        return spot.AddComponent<T>();
    }

    [Theory]
    [InlineData("Plant1", "Plant2")]
    [InlineData("paper1", "paper2", "paper3", "paper4", "paper5", "paper6")]
    [InlineData("Crisps_C", "Crisps_D", "pillow", "bag", "book_Racks", "ball")]
    [InlineData("Crisps_C", "Crisps_D", "bag", "book_Racks", "ball", "pillow")]
    [InlineData("Deco1", "Deco2", "Deco3", "Deco4", "Deco5", "Deco6")]
    [InlineData("SoupBowl")]
    public void DroppingEachItemAtItsPlaceCompletesTheTaskOnceAtTheLast(params string[] items)
    {
        QuestSystem.Task task = Drops(items);
        GameObject prefab = task.TaskPrefab;
        if (items[0] == "Plant1") prefab.AddComponent<DropPlantTask>();
        if (items[0] == "paper1") prefab.AddComponent<DustbinTask>();
        if (items[0] == "Crisps_C")
        {
            var chips = OnOneSpot<ChipsPlace>(prefab, "Crisps_C", "Crisps_D");
            var bag = OnOneSpot<BagBookBallDrop>(prefab, "bag", "book_Racks", "ball");
            var pillow = OnOneSpot<PillowDrop>(prefab, "pillow");
            // The three spot components point at each other: chips and pillow to the bag spot, bag
            // and pillow to the chips spot.
            chips.bDrop = pillow.bDrop = bag;
            bag.chips = pillow.chips = chips;
        }
        if (items[0] == "Deco1")
        {
            var glows = Scenes.Child(prefab, "Positions").AddComponent<DropPlaceTargets>();
            GameObject[] glow = new GameObject[6];
            for (int k = 0; k < 6; k++)
            {
                glow[k] = Scenes.Child(glows.gameObject, "Glow" + (k + 1));
                // Only Deco1 can be picked at the start. The loop still picks all six in order, so
                // each later item's collider must come on as the earlier drops complete.
                if (k > 0) prefab.transform.Find(items[k]).GetComponent<BoxCollider>().enabled = false;
            }
            glows.glow1 = glow[0]; glows.glow2 = glow[1]; glows.glow3 = glow[2];
            glows.glow4 = glow[3]; glows.glow5 = glow[4]; glows.glow6 = glow[5];
        }
        if (items[0] == "SoupBowl")
        {
            // Dropped onto its spot (not as a child), which sits raised within its place; the baby's place waits hidden.
            DropTask bowl = prefab.transform.Find("SoupBowl").GetComponent<DropTask>();
            bowl.dropaschild = false;
            // This raises the spot 0.4 inside its place, so the position check after the drop
            // tells the spot from the place.
            bowl.DropPosition.localPosition = new Vector3(0, 0.4f, 0);
            Scenes.Child(prefab, "BabyPlace").SetActive(false);
        }
        // StartTasks()[1] is the task that follows. Its arrival is what MovedOnOnce checks.
        CarryTests.PlayCarry(task, StartTasks()[1]);
        Animator animator = Player.GetComponent<Animator>();
        if (items[0] == "Plant1")
        {
            // The garden's plant clips: the pick state's exit holds the plant still; the drop state goes back to normal.
            Engine.AddStateBehaviour(animator, "PickAndHoldItem", new pickPlant());
            // The pick state lasts half a second and then exits to Hold.
            Engine.SetStateLength(animator, "PickAndHoldItem", 0.5f);
            Engine.SetStateExit(animator, "PickAndHoldItem", "Hold");
            Engine.AddStateBehaviour(animator, "PickAndHoldIteRev", new dropPlant());
        }
        foreach (string item in items)
        {
            // The carry task stays current until the last drop; it is named after the first item
            // because Drops built it from that item.
            Assert.Equal("Carry" + items[0] + "(Clone)", CurrentTask);
            CarryTests.PickUp();
            if (items[0] == "Plant1") Assert.Equal("pickplantstill", Engine.AnimatorState(animator));
            CarryTests.DropAtPlace();
            // Comparing one tuple reports both the baby's place and the bowl's position in a
            // single failure.
            if (item == "SoupBowl") Assert.Equal((true, GameObject.Find("Spot").transform.position), (GameObject.Find("BabyPlace") != null, GameObject.Find(item).transform.position));
            // The 2.5 seconds let the drop clip finish before the next pickup.
            Engine.Run(2.5f);
            if (items[0] == "Plant1") Assert.Equal("normal", Engine.AnimatorState(animator));
        }
        // Find skips inactive objects, so this passes when every glow is hidden or gone. It holds
        // trivially for rows that made none.
        for (int k = 1; k <= 6; k++) Assert.Null(GameObject.Find("Glow" + k));
        Assert.True(ReachTests.MovedOnOnce());
        Assert.Empty(Engine.Errors);
    }
}
