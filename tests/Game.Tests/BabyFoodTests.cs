/*
 * Builds the BabyFood prefab with a pan holding MakeBabyFood, four pickable items, their glows and
 * the in-pan copies, and then plays it in the kitchen. The test carries each item to the pan in
 * turn, waits out the boil, and checks that picking up the bowl moves the player to the baby
 * chair.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Baby food: water and milk into the pan, boil for ten seconds, the food box, then the bowl.</summary>
public class BabyFoodTests : Kitchen
{
    [Fact]
    public void TheFoodIsCookedStepByStepAndTheBowlTakenToTheBaby()
    {
        GameObject prefab = Engine.Prefab("BabyFood");
        GameObject pan = Spot(prefab, "Pan", "dropPlace", 9);
        var food = pan.AddComponent<MakeBabyFood>();
        food.AllItems = new GameObject[4];
        food.AllItemsGlow = new GameObject[4];
        food.ItemsInPen = new GameObject[4];
        string[] names = { "WaterBottle", "MilkBox", "FoodBox", "Bowl" };
        for (int i = 0; i < 4; i++)
        {
            // The number is 2, 4 and 6 for the first three items (2 + 2·i) and 10.5 for the bowl,
            // which stays hidden until later.
            food.AllItems[i] = Pickable(prefab, names[i], i < 3 ? 2 + 2 * i : 10.5f, null);
            food.AllItemsGlow[i] = food.AllItems[i].transform.Find("glow").gameObject;
            food.ItemsInPen[i] = Scenes.Child(pan, "InPen" + i);
            food.ItemsInPen[i].SetActive(false);
        }
        food.AllItems[3].SetActive(false);
        food.SecounLastitem = food.AllItems[2];
        // The bowl is both the last item and the Pen. CountValue matches the four items.
        food.LastItem = food.Pen = food.AllItems[3];
        food.CountValue = 4;
        food.GlowEffectBlowThePen = Scenes.Child(pan, "PanGlow");
        food.FinalPositionOfBabySitter = Scenes.Child(prefab, "BabyChair").transform;
        food.FinalPositionOfBabySitter.position = new Vector3(0, 0, 14);
        foreach (string fx in new[] { "FireSmall03", "smoke" }) Scenes.Child(prefab, fx).SetActive(false);
        PlayKitchen(prefab);
        GameObject timer = new GameObject("Timer");
        Text clock = Scenes.Child(Scenes.Child(timer, "Face"), "Digits").AddComponent<Text>();
        Object.FindObjectOfType<References>().Timer_Digital = timer;
        PickUp();
        DropAtPlace();
        Assert.NotNull(GameObject.Find("InPen0"));
        PickUp(true);
        DropAtPlace();
        Assert.NotNull(GameObject.Find("FireSmall03"));
        Engine.Run(5);
        // Dropping the milk lights the fire. After 5 + up to 6 seconds it must be gone, with the
        // clock reading 00:00.
        Assert.True(RunUntil(() => GameObject.Find("FireSmall03") == null, 6));
        Assert.Equal("00:00", clock.text);
        PickUp(true);
        DropAtPlace();
        PickUp();
        // Picking up the bowl must put the player on the baby chair at z = 14.
        Assert.Equal(new Vector3(0, 0, 14), Player.transform.position);
        AssertMovedOnOnce();
    }
}
