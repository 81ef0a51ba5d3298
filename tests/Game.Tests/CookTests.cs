/*
 * Builds kitchen prefabs in code and plays them. It covers a stove task where the pan is dropped
 * on the stove and then cooked, a level-18 variant where the cooked pan is carried to a breakfast
 * table, and a table task laid plate by plate. Stove wires the CookingTask fields that the first
 * two tests share. Each test plays its prefab, drives the player through pick-up, drop and use,
 * and checks the objects in play by looking them up by name.
 */
using UnityEngine;
using Xunit;

/// <summary>Cook on the stove and lay the table.</summary>
public class CookTests : Kitchen
{
    /// <summary>The stove with its drop and cook triggers, and the pan on the floor.</summary>
    static CookingTask Stove(GameObject prefab)
    {
        GameObject stove = Scenes.Child(prefab, "Stove");
        stove.AddComponent<AudioSource>();
        var cooking = stove.AddComponent<CookingTask>();
        cooking.Drop = Spot(stove, "PanSpot", "dropPlace", 9).GetComponent<Collider>();
        cooking.Cook = Spot(stove, "Cook", "UseItem", 9).GetComponent<Collider>();
        // The Cook trigger starts disabled: the first test only uses the stove after the pan is
        // dropped, while the level-18 test enables it so play begins with the pan already in
        // place.
        cooking.Cook.enabled = false;
        cooking.fire = Scenes.Child(stove, "fire");
        cooking.Smoke = Scenes.Child(stove, "Smoke");
        // Fire and smoke start inactive, so a later GameObject.Find("fire"), which sees only
        // active objects, shows that cooking has begun.
        cooking.fire.SetActive(false);
        cooking.Smoke.SetActive(false);
        cooking.finalposition = Scenes.Child(stove, "FinalPosition").transform;
        cooking.finalposition.position = new Vector3(0, 0, 6);
        Pickable(prefab, "Deeppan", 3, cooking.Drop.transform);
        return cooking;
    }

    [Fact]
    public void ThePanPlacedOnTheStoveCooksWhenTheStoveIsUsed()
    {
        GameObject prefab = Engine.Prefab("Cook");
        Stove(prefab);
        PlayKitchen(prefab);
        PickUp();
        DropAtPlace();
        Engine.Run(6);
        // Dropping the pan does not by itself end the task; it is still the current task six
        // seconds later.
        Assert.Equal("Cook(Clone)", CurrentTask);
        Use();
        Assert.True(RunUntil(() => GameObject.Find("fire") != null, 1.5f));
        Assert.Equal(new Vector3(0, 0, 6), Player.transform.position);
        AssertMovedOnOnce();
    }

    [Fact]
    public void OnLevel18TheCookedPanIsCarriedToTheTableAndTheBreakfastServed()
    {
        Constants.selectedLevel = 18;
        GameObject prefab = Engine.Prefab("Cook");
        CookingTask cooking = Stove(prefab);
        // The pan starts untagged at the stove's spot with placePan set, as if already dropped;
        // once cooked it must become a pickup item again.
        cooking.placePan = true;
        cooking.Cook.enabled = true;
        GameObject pan = prefab.transform.Find("Deeppan").gameObject;
        pan.transform.position = new Vector3(0, 0.5f, 9);
        pan.tag = "Untagged";
        GameObject table = Scenes.Child(prefab, "Table");
        var breakfast = table.AddComponent<PlaceBreakfastOnTable>();
        breakfast.placeItem = Spot(table, "Place", "UseItem", 14);
        breakfast.meat1 = Scenes.Child(table, "Meat1");
        breakfast.meat2 = Scenes.Child(table, "Meat2");
        // The place spot and both meats start hidden, so finding Meat1 later proves the breakfast
        // was served.
        foreach (GameObject g in new[] { breakfast.placeItem, breakfast.meat1, breakfast.meat2 }) g.SetActive(false);
        breakfast.deepPan = pan;
        breakfast.useIteam = cooking.Cook.gameObject;
        PlayKitchen(prefab);
        Use();
        Assert.True(RunUntil(() => GameObject.Find("Deeppan").CompareTag("PickupItem"), 6));
        // The earlier reference points at the prefab's pan, so the pan in play is looked up again.
        pan = GameObject.Find("Deeppan");
        PickUp();
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, pan.transform.parent);
        Use();
        Assert.NotNull(GameObject.Find("Meat1"));
        AssertMovedOnOnce();
    }

    [Fact]
    public void EachPickedPlateOpensItsTableSpotAndTheTaskEndsWhenAllSpotsAreLaid()
    {
        GameObject prefab = Engine.Prefab("Table");
        var spots = new MakeTableTask[2];
        for (int i = 0; i < 2; i++)
        {
            // For i = 0 and 1 the spots get 6 and 12 and the plates 3 and 9, so each plate lies
            // before its own spot.
            GameObject spot = Spot(prefab, "Spot" + i, "dropPlace", 6 + 6 * i);
            spot.GetComponent<BoxCollider>().enabled = false;
            spots[i] = spot.AddComponent<MakeTableTask>();
            spots[i].glow = Scenes.Child(spot, "glow");
            spots[i].glow.SetActive(false);
            Pickable(prefab, "Plate" + i, 3 + 6 * i, spot.transform).AddComponent<PickPlate>().dropPos = spot;
        }
        foreach (MakeTableTask spot in spots)
            spot.sf1 = spot.sf2 = spot.sf3 = spot.sf4 = spot.sf5 = spots[1 - System.Array.IndexOf(spots, spot)];
        PlayKitchen(prefab);
        PickUp();
        Assert.True(GameObject.Find("Spot0").transform.Find("glow").gameObject.activeSelf);
        Assert.False(GameObject.Find("Spot1").transform.Find("glow").gameObject.activeSelf);
        DropAtPlace();
        Assert.Equal("Spot0", GameObject.Find("Plate0").transform.parent.name);
        Engine.Run(6);
        // After the first plate the table task is still running; only the second drop finishes it.
        Assert.Equal("Table(Clone)", CurrentTask);
        PickUp();
        DropAtPlace();
        AssertMovedOnOnce();
    }
}
