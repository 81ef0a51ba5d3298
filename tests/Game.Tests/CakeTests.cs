/*
 * Builds the cake prefab by hand: bowls, a deep pan, an oven, a cake plate with three icing
 * layers, three topping bottles and a table, each at its own z ahead of the player. It then plays
 * the whole bake with Kitchen's pick-and-drop helpers. Later steps' objects start inactive or with
 * their colliders off, and the steps below rely on them becoming reachable in recipe order. The
 * test checks the mixture, the oven timer, each icing layer's tag, and that the task moves on only
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Bake a cake: three ingredients into the pan, the pan into the oven, three icings on
/// the baked cake, the cake onto the table.</summary>
public class CakeTests : Kitchen
{
    [Fact]
    public void TheCakeIsMixedBakedIcedAndPutOnTheTable()
    {
        GameObject prefab = Engine.Prefab("Cake");
        var make = prefab.AddComponent<MakeCake>();
        GameObject stand = Scenes.Child(prefab, "Stand");
        // The stand carries the CakeMake tag, and the deep pan and cake plate are its children.
        stand.tag = "CakeMake";
        Pickable(prefab, "Egg", 2, null);
        make.chickenbowl = Pickable(prefab, "ChickenBowl", 4, null);
        make.choco = Pickable(prefab, "choco_Bowl", 6, null);
        make.deepPan = Pickable(stand, "Deeppan_Bowl", 8, null);
        make.deepPan.tag = "dropPlace";
        make.oven = Spot(prefab, "Oven", "dropPlace", 11);
        make.cake_plate = Pickable(stand, "cake_plate_Bowl", 14, null);
        make.cake_plate.tag = "dropPlace";
        make.bottle = Pickable(prefab, "BLUE_bottle_toppings", 16, null);
        Pickable(prefab, "PINK_bottle_toppings", 18, null);
        Pickable(prefab, "YELLOW_bottle_toppings", 20, null);
        GameObject table = Spot(prefab, "table_decor_cake", "dropPlace", 23);
        var decorate = make.cake_plate.AddComponent<decorate_cake>();
        decorate.table = table;
        decorate.mat = new Material[3];
        GameObject[] layers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // One material per layer, from shaders found by the names Icing0 to Icing2, matching
            // layers L0 to L2.
            decorate.mat[i] = new Material(Shader.Find("Icing" + i));
            layers[i] = Scenes.Child(make.cake_plate, "L" + i);
            layers[i].AddComponent<MeshRenderer>();
        }
        decorate.L1 = layers[0]; decorate.L2 = layers[1]; decorate.L3 = layers[2];
        make.poured = Scenes.Child(make.deepPan, "Poured");
        make.mixture = Scenes.Child(make.deepPan, "Mixture");
        Scenes.Child(make.oven, "Baking");
        Scenes.Child(make.oven, "Glow");
        Scenes.Child(table, "Glow");
        // These objects are hidden at the start and are expected to appear as the bake reaches
        // them.
        foreach (GameObject g in new[] { make.poured, make.mixture, make.oven, make.cake_plate, make.bottle, table }) g.SetActive(false);
        foreach (GameObject g in new[] { make.chickenbowl, make.choco, make.deepPan, prefab.transform.Find("PINK_bottle_toppings").gameObject, prefab.transform.Find("YELLOW_bottle_toppings").gameObject })
            g.GetComponent<BoxCollider>().enabled = false;
        PlayKitchen(prefab);
        var refs = Object.FindObjectOfType<References>();
        refs.DigitalClockSprite = new GameObject("Clock");
        // The clock and its Text are added after the scene loads, for the oven step's countdown
        // that is checked below.
        refs.DigitalTimer = refs.DigitalClockSprite.AddComponent<Text>();
        // Three pick-and-drop rounds carry the ingredients into the pan, after which the mixture
        // must be showing.
        PickUp();
        DropAtPlace();
        PickUp(true);
        DropAtPlace();
        PickUp(true);
        DropAtPlace();
        Assert.NotNull(GameObject.Find("Mixture"));
        Walk(1.5f, true);
        PickUp();
        DropAtPlace();
        // The oven step drives the clock; the test waits up to 11 seconds for it to read 00:10.
        Assert.True(RunUntil(() => refs.DigitalTimer.text == "00:10", 11));
        for (int i = 0; i < 3; i++)
        {
            PickUp();
            DropAtPlace(true);
            // Each bottle's drop marks the matching layer, L0, then L1, then L2, with the topping
            // tag.
            Assert.True(GameObject.Find("L" + i).CompareTag("topping"));
        }
        Walk(1.5f, true);
        PickUp();
        DropAtPlace();
        // The final drop on the table must move the quest on exactly once.
        AssertMovedOnOnce();
    }
}
