/*
 * Cooks soup through the Kitchen helpers: pour water from the bottle, drop chicken and egg into
 * the pan, turn on the cook, wait, turn it off, and serve the bowl on the table. The theory varies
 * only the cooking time. It expects the matching dialog line and fail flag, and the task moving on
 * once in every case. A second test checks that the stove will not light before the water is
 * poured.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Soup: water from the bottle, chicken and egg into the pan, cook for a while, serve.</summary>
public class SoupTests : Kitchen
{
    [Theory]
    [InlineData(8, "It's undercooked!..  We won't eat it..  >:( ", true)]
    [InlineData(28, "Yumm...  :D ", false)]
    [InlineData(48, "It's overcooked!..  We won't eat it..  >:( ", true)]
    public void TheSoupIsGradedByItsCookingTimeWhenServed(int seconds, string said, bool failed)
    {
        GameObject prefab = Engine.Prefab("Soup");
        GameObject bottle = Spot(prefab, "WaterBottle", "UseItem", 2);
        bottle.AddComponent<Animator>();
        bottle.AddComponent<UseBottle>().pickpoint = Scenes.Child(bottle, "Cap").transform;
        GameObject pan = Spot(prefab, "Pan", "dropPlace", 7);
        var food = pan.AddComponent<MakeFoodTask>();
        food.chicken = Pickable(prefab, "ChickenBowl", 4, pan.transform).GetComponent<BoxCollider>();
        food.egg = Pickable(prefab, "Egg", 10, pan.transform).GetComponent<BoxCollider>();
        // Both pickables start with their colliders disabled and are picked up only after the
        // water is poured.
        food.chicken.enabled = food.egg.enabled = false;
        food.cook = Spot(pan, "Cook", "UseItem", 4.5f);
        food.flameSmoke = Scenes.Child(pan, "Flame");
        food.chickenGlow = Scenes.Child(pan, "ChickenGlow");
        food.eggGlow = Scenes.Child(pan, "EggGlow");
        GameObject table = Spot(prefab, "Table", "dropPlace", 14);
        table.GetComponent<BoxCollider>().enabled = false;
        var serve = table.AddComponent<ServeDesert>();
        // All three food slots point at the same Soup child.
        serve.food1 = serve.food2 = serve.food3 = Scenes.Child(table, "Soup");
        food.Table = table;
        food.soupBowl = Pickable(prefab, "Bowl", 11, table.transform);
        foreach (GameObject g in new[] { food.cook, food.flameSmoke, food.chickenGlow, food.eggGlow, food.soupBowl, serve.food1 }) g.SetActive(false);
        PlayKitchen(prefab);
        // TimerImage is set on the scene's References after play starts.
        Object.FindObjectOfType<References>().TimerImage = new GameObject("Timer").AddComponent<Image>();
        Use();
        // 6.5 seconds lets the pouring run before the first pickup.
        Engine.Run(6.5f);
        PickUp();
        DropAtPlace();
        PickUp();
        DropAtPlace(true);
        Use(true);
        Assert.NotNull(GameObject.Find("Flame"));
        // This is the cooking time under test; using the cook again afterwards must put the flame
        // out.
        Engine.Run(seconds);
        Walk(2, true);
        Use();
        Assert.Null(GameObject.Find("Flame"));
        PickUp();
        DropAtPlace();
        // The line is polled for up to 2 seconds because it may change shortly after the drop.
        Assert.True(RunUntil(() => Object.FindObjectOfType<TutorialManager>().Dialog_Text.text == said, 2));
        AssertMovedOnOnce();
        Assert.Equal(failed, Object.FindObjectOfType<QuestSystem>().isTaskFail);
    }

    [Fact]
    public void TheStoveRefusesToBoilUntilTheWaterIsPoured()
    {
        GameObject prefab = Engine.Prefab("Boil");
        GameObject stove = Spot(prefab, "Stove", "UseItem", 3);
        stove.AddComponent<BoilWater>().flame = Scenes.Child(stove, "Flame");
        stove.GetComponent<BoilWater>().flame.SetActive(false);
        GameObject bottle = Spot(prefab, "WaterBottle", "UseItem", 6);
        bottle.AddComponent<Animator>();
        bottle.AddComponent<UseBottle>().pickpoint = Scenes.Child(bottle, "Cap").transform;
        PlayKitchen(prefab);
        Use();
        // Using the stove first gives the add-water line and no flame; after pouring, the same use
        // lights it.
        Assert.Equal("Add water first.", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
        Assert.Null(GameObject.Find("Flame"));
        Engine.Run(1);
        Use();
        Engine.Run(6.5f);
        Use(true);
        Assert.NotNull(GameObject.Find("Flame"));
    }
}
