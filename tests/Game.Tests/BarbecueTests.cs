/*
 * Builds a grill in the BBQ prefab with Grill and then tests two tasks on it. BBQTask grills the
 * meat after it is dropped, and the grill is then used. FindPetFood then hands out a plate and
 * three meat drop spots at 13, 15 and 17, linked to one another. MeatOnTheGrill is the shared
 * first half, and each test ends by checking the task moved on once.
 */
using UnityEngine;
using Xunit;

/// <summary>Barbecue: meat on the grill, then (FindPetFood) the grilled meat onto three plates.</summary>
public class BarbecueTests : Kitchen
{
    /// <summary>The meat on the floor and the grill (BBQTask or FindPetFood, whose fields match)
    /// with its meat spot, smoke and its Use trigger (off).</summary>
    static GameObject Grill(GameObject prefab, System.Type task)
    {
        GameObject grill = Spot(prefab, "Grill", "UseItem", 9);
        // The grill's UseItem trigger starts disabled, and that same collider is passed in as tc.
        grill.GetComponent<Collider>().enabled = false;
        grill.AddComponent<AudioSource>();
        Pickable(prefab, "Meat", 3, Spot(grill, "MeatSpot", "dropPlace", 9).transform);
        Component c = grill.AddComponent(task);
        GameObject smoke = Scenes.Child(grill, "smoke");
        smoke.SetActive(false);
        Transform final = Scenes.Child(grill, "FinalPosition").transform;
        final.position = new Vector3(0, 0, 8);
        // Scenes.Set fills tc, smoke and finalposition by name, which works on either task type.
        Scenes.Set(c, "tc", grill.GetComponent<Collider>());
        Scenes.Set(c, "smoke", smoke);
        Scenes.Set(c, "finalposition", final);
        return grill;
    }

    static void MeatOnTheGrill()
    {
        PickUp();
        DropAtPlace();
        // Six seconds after the drop the task is still BBQ, and using the grill must then show the
        // smoke.
        Engine.Run(6);
        Assert.Equal("BBQ(Clone)", CurrentTask);
        Use();
        Assert.NotNull(GameObject.Find("smoke"));
    }

    [Fact]
    public void TheMeatDroppedOnTheGrillIsGrilledWhenTheGrillIsUsed()
    {
        GameObject prefab = Engine.Prefab("BBQ");
        Grill(prefab, typeof(BBQTask));
        PlayKitchen(prefab);
        MeatOnTheGrill();
        AssertMovedOnOnce();
    }

    /// <summary>Without the plate in hand the meat spots refuse the meat.</summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheGrilledMeatGoesOnThreePlatesOnceThePlateIsPicked(bool plate)
    {
        GameObject prefab = Engine.Prefab("BBQ");
        var food = Grill(prefab, typeof(FindPetFood)).GetComponent<FindPetFood>();
        food.meat = prefab.transform.Find("Meat").gameObject;
        food.BBQPlate = Spot(prefab, "PlateBBQ", "PickupItem", 11);
        food.BBQPlate.SetActive(false);
        var drops = new DropMeat[3];
        for (int i = 0; i < 3; i++)
        {
            drops[i] = Spot(prefab, "Drop" + i, "UseItem", 13 + 2 * i).AddComponent<DropMeat>();
            drops[i].meat = Scenes.Child(drops[i].gameObject, "GrilledMeat");
        }
        for (int i = 0; i < 3; i++)
        {
            // Each drop spot is linked to the other two: 0 to 1 and 2, 1 to 2 and 0, 2 to 0 and 1.
            drops[i].drop1 = drops[(i + 1) % 3];
            drops[i].drop2 = drops[(i + 2) % 3];
        }
        PlayKitchen(prefab);
        MeatOnTheGrill();
        Assert.True(RunUntil(() => GameObject.Find("PlateBBQ") != null, 4));
        if (!plate)
        {
            Walk(5);
            // Walking 5 brings the player near Drop1 at 15. With no plate, tapping use fails and
            // Drop1 keeps only its GrilledMeat child.
            Assert.InRange(Player.transform.position.z, 14, 16);
            Assert.False(Scenes.Tap("use"));
            Assert.Equal(1, GameObject.Find("Drop1").transform.childCount);
            return;
        }
        PickUp();
        for (int i = 0; i < 3; i++)
        {
            Use();
            // Three uses, 3 seconds apart, must use up the plate and leave Drop2 with two
            // children.
            Engine.Run(3);
        }
        Assert.Null(GameObject.Find("PlateBBQ"));
        Assert.Equal(2, GameObject.Find("Drop2").transform.childCount);
        AssertMovedOnOnce();
    }
}
