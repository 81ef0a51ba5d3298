/*
 * Plays three surprise levels on the Kitchen helpers, building each scene as spots on the walking
 * line at increasing z. The birthday test puts the cake on the table and the candles on the cake,
 * lights them with Use, and expects the wife to follow past z 14. The valentine test expects the
 * step to end at once and the car to lose its tag. The donation test chains the gift shop, the
 * orphan home view swap and the bank cheque. Along the way it checks camera, parenting and the car
 * trigger.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Birthday and gift surprises.</summary>
public class SurpriseTests : Kitchen
{
    [Fact]
    public void TheCakeAndItsCandlesGoOnTheTableAndTheWifeFollowsToHerSurprise()
    {
        GameObject prefab = Engine.Prefab("Birthday");
        prefab.AddComponent<cut_cake>();
        var make = Scenes.Child(prefab, "Kitchen").AddComponent<MakeCake>();
        make.isOven = true;
        // The table is a drop place at z 6 inside the Kitchen child that carries MakeCake.
        GameObject table = Spot(make.gameObject, "table_decor_cake", "dropPlace", 6);
        Scenes.Child(table, "Cloth").SetActive(false);
        GameObject cakeMake = Scenes.Child(prefab, "CakeStand");
        cakeMake.tag = "CakeMake";
        // The cake plate is a child of the stand tagged CakeMake, and after the drop it must hang
        // under the table.
        GameObject cake = make.cake_plate = Pickable(cakeMake, "cake_plate_Bowl", 3, table.transform);
        var decorate = cake.AddComponent<decorate_cake>();
        GameObject candles = Spot(prefab, "Candles", "Untagged", 9);
        GameObject place = Spot(prefab, "candles_pos", "dropPlace", 5.5f);
        // The candles start untagged at z 9; after the cake drop they must carry the PickupItem
        // tag.
        candles.AddComponent<DropTask>().DropPosition = place.transform;
        foreach (GameObject g in new[] { candles, place }) Scenes.Child(g, "glow").SetActive(false);
        decorate.candles = Scenes.Child(cake, "Lit");
        decorate.candles.SetActive(false);
        decorate.wife = Spot(prefab, "wife", "Untagged", 11);
        decorate.wife.AddComponent<Animator>();
        decorate.wife.AddComponent<NavMeshAgent>().speed = 2;
        decorate.wife.AddComponent<follow_Husband_surprise>();
        GameObject surprise = Spot(prefab, "surprise", "Untagged", 18);
        surprise.GetComponent<BoxCollider>().enabled = false;
        surprise.transform.position += Vector3.up;
        // The surprise spot at z 18 starts with its collider disabled, and levelend is given the
        // table.
        surprise.AddComponent<levelend>().table = table.transform;
        PlayKitchen(prefab);
        PickUp();
        Assert.Null(GameObject.Find("DirectionArrow"));
        DropAtPlace();
        Assert.Same(GameObject.Find("table_decor_cake").transform, GameObject.Find("cake_plate_Bowl").transform.parent);
        Assert.True(GameObject.Find("Candles").CompareTag("PickupItem"));
        Walk(1.5f);
        PickUp();
        DropAtPlace(true);
        Assert.NotNull(GameObject.Find("Lit"));
        Use();
        // Using the lit cake must leave the player busy; after 2.5 seconds the player walks 5
        // units and the wife must pass z 14, well beyond her start at z 11.
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(2.5f);
        Walk(5);
        Assert.True(GameObject.Find("wife").transform.position.z > 14);
        AssertMovedOnOnce();
    }

    [Fact]
    public void TheValentineStepEndsAsSoonAsItStarts()
    {
        GameObject prefab = Engine.Prefab("Valentine");
        prefab.AddComponent<celebrate_valentine>();
        Spot(prefab, "DadCar", "UseCarEnter", 30);
        PlayKitchen(prefab);
        // The car starts tagged UseCarEnter and must be untagged once the step starts.
        Assert.True(GameObject.Find("DadCar").CompareTag("Untagged"));
        AssertMovedOnOnce(4);
    }

    [Fact]
    public void TheChocolatesAreBoughtAndHandedToTheOrphanHomeThenTheChequeIsTaken()
    {
        GameObject prefab = Engine.Prefab("Donation");
        GameObject street = Scenes.Child(prefab, "Street");
        var shop = Spot(prefab, "gift_shop_donation", "UseItem", 3).AddComponent<chocolate_box_handling>();
        shop.giftshop = shop.gameObject;
        shop.arrow = Scenes.Child(shop.gameObject, "Arrow");
        shop.pickup_chocolates = Scenes.Child(shop.gameObject, "Counter").transform;
        shop.box_view = Scenes.Child(shop.gameObject, "BoxView").transform;
        shop.box = Spot(prefab, "chocolate_box_Bowl", "PickupItem", 5);
        Scenes.Child(shop.box, "glow").SetActive(false);
        shop.box.SetActive(false);
        GameObject home = Spot(prefab, "orphan_home", "UseItem", 9);
        home.GetComponent<BoxCollider>().enabled = false;
        foreach (string child in new[] { "Glow", "Marker" }) Scenes.Child(home, child).SetActive(false);
        shop.handover_pos = Scenes.Child(home, "Kids").transform;
        var view = home.AddComponent<HANDLING_DONATION_VIEW>();
        view.currentView = street;
        view.donationView = Scenes.Child(prefab, "DonationView");
        view.donationView.SetActive(false);
        var bank = Spot(prefab, "bankwindow", "UseItem", 12).AddComponent<giving_checque>();
        bank.bankWindow = bank.gameObject;
        bank.cheque = Spot(prefab, "checque", "PickupItem", 14);
        bank.cheque.SetActive(false);
        GameObject car = Spot(prefab, "CAR_FOUNDED", "Untagged", 30);
        Scenes.Child(car, "Arrow").SetActive(false);
        PlayKitchen(prefab);
        Use();
        // Using the gift shop must put the player exactly on the shop spot.
        Assert.Equal(new Vector3(0, 0.5f, 3), Player.transform.position);
        Engine.Run(5.5f);
        // After 5.5 seconds the SmoothFollow camera must target the player's CameraFollow child
        // again.
        Assert.Same(Player.transform.Find("CameraFollow"), Object.FindObjectOfType<SmoothFollow>().target);
        PickUp();
        Use();
        // Using the home must swap the street for the donation view and move the box under Kids.
        Assert.NotNull(GameObject.Find("DonationView"));
        Assert.Null(GameObject.Find("Street"));
        Assert.Equal("Kids", GameObject.Find("chocolate_box_Bowl").transform.parent.name);
        Use();
        // 3 seconds after the bank window is used, the cheque can be picked up into the right
        // hand, after which the car's trigger is on.
        Engine.Run(3);
        PickUp();
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, GameObject.Find("checque").transform.parent);
        Assert.True(GameObject.Find("CAR_FOUNDED").GetComponent<BoxCollider>().enabled);
        Assert.Empty(Engine.Errors);
    }
}
