/*
 * Builds carry tasks in code: an item trigger and a drop-place trigger along z, with LevelTargets
 * listing both. They play in a gameplay scene whose Dad prefab gets a right-hand point,
 * FullBodyBipedIK and GrabObjectWithIK. PickUp and DropAtPlace walk forward until the pickup
 * button shows, tap it, wait, and send the SetPicked and PickInHand messages a clip's events would
 * send, so that order matters. The tests cover a hand-held item, a PickupItem-tagged item, a
 * two-hand IK item, the shovel handed to planting, a refused drop place, a disabled DropTask, and
 * that each drop branch completes its task only once.
 */
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

/// <summary>Pick up, carry and drop.</summary>
public class CarryTests : World
{
    /// <summary>A task prefab: an item on the floor and the place it goes to, both triggers.</summary>
    internal static QuestSystem.Task CarryTask(string item, string tag, float itemZ, float placeZ)
    {
        // The prefab is named Carry plus the item, so the running clone is, for example,
        // CarryBaby(Clone), as one test checks.
        GameObject prefab = Engine.Prefab("Carry" + item);
        GameObject thing = Scenes.Child(prefab, item);
        thing.tag = tag;
        // The item stands at (0, 0.5, itemZ) and the drop place at (0, 0.5, placeZ). Walking
        // forward reaches the item first only while itemZ is below placeZ, as with the defaults 3
        // and 9.
        thing.transform.position = new Vector3(0, 0.5f, itemZ);
        thing.AddComponent<BoxCollider>().isTrigger = true;
        Scenes.Child(thing, "glow");
        GameObject place = Scenes.Child(prefab, "DropPlace");
        place.transform.position = new Vector3(0, 0.5f, placeZ);
        place.AddComponent<BoxCollider>().isTrigger = true;
        // The camera point is 5 up and 5 back from the drop place; with placeZ 9 that is local (0,
        // 5, 4).
        Scenes.Child(prefab, "CamPosition1").transform.localPosition = new Vector3(0, 5, placeZ - 5);
        // The targets are listed item first, then the drop place.
        prefab.AddComponent<LevelTargets>().targets = new[] { thing.transform, place.transform };
        return new QuestSystem.Task { TaskPrefab = prefab, TaskText = "Carry the " + item + ".", CamPosition = new System.Collections.Generic.List<Transform>() };
    }

    /// <summary>A pickable item with its poses, and a DropTask that puts it on the drop place.</summary>
    internal static QuestSystem.Task DropItemTask(string item, float itemZ = 3, float placeZ = 9)
    {
        QuestSystem.Task task = CarryTask(item, "PickableItem", itemZ, placeZ);
        GameObject thing = task.TaskPrefab.transform.Find(item).gameObject;
        var stats = thing.AddComponent<PickableItemStats>();
        stats.animationTypeForPickItem = AnimationType.Trigger;
        // The pick and drop trigger names match the animator states the first test attaches its
        // state behaviour to.
        stats.animationPickKeyName = "PickAndHoldItem";
        stats.animationTypeForDropItem = AnimationType.Trigger;
        stats.animationDropKeyName = "PickAndHoldIteRev";
        stats.handPosition = new Vector3(0.1f, 0, 0);
        stats.handRotation = Quaternion.identity;
        // The ground pose is the item's starting spot; an item whose DropTask is off is expected
        // back at (0, 0.5, 3).
        stats.groundPosition = thing.transform.position;
        stats.groundRotation = Quaternion.identity;
        GameObject place = task.TaskPrefab.transform.Find("DropPlace").gameObject;
        place.tag = "dropPlace";
        thing.AddComponent<DropTask>().DropPosition = Scenes.Child(place, "Spot").transform;
        // With dropaschild on, the item ends up under Spot, so tests check that its parent's
        // parent is DropPlace.
        thing.GetComponent<DropTask>().dropaschild = true;
        return task;
    }

    /// <summary>The gameplay scene, with the Inspector's hand and IK set on the Dad prefab.</summary>
    internal static void PlayCarry(params QuestSystem.Task[] tasks)
    {
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(tasks);
            GameObject dad = Object.FindObjectOfType<References>().players[0];
            // The grab code holds items in this right-hand child.
            dad.GetComponent<HandPosition>().RightHand = Scenes.Child(dad, "RightHand").transform;
            dad.AddComponent<FullBodyBipedIK>();
            var grab = dad.AddComponent<GrabObjectWithIK>();
            grab.animCurve = AnimationCurve.Linear(0, 0, 1, 1);
            grab.lookRotationSmoothing = 4;
            grab.grabSmoothing = 2;
            grab.objectMoveSmoothing = 5;
            grab.objectGrabedPosition = Scenes.Child(dad, "GrabPosition").transform;
            // Grabbed objects are held 1 up and 0.4 in front of the player.
            grab.objectGrabedPosition.localPosition = new Vector3(0, 1, 0.4f);
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }


    /// <summary>
    /// GameObject.Find only finds active objects, so this is true only while the pickup button is
    /// shown.
    /// </summary>
    internal static bool PickupShown { get { return GameObject.Find("pickup") != null; } }

    /// <summary>Walks forward until the Pickup button shows, then stops.</summary>
    internal static bool WalkToPickup()
    {
        Engine.SetAxis("Vertical", 1);
        // The walk gives up after 15 seconds; the result says whether the button showed.
        bool shown = RunUntil(() => PickupShown, 15);
        Engine.SetAxis("Vertical", 0);
        // Zeroing the axis and waiting 0.2 seconds lets the player come to rest before the tap.
        Engine.Run(0.2f);
        return shown;
    }

    /// <summary>Walks to the item, presses Pickup and sends the pick clip's events.</summary>
    internal static void PickUp()
    {
        Assert.True(WalkToPickup());
        Assert.True(Scenes.Tap("pickup"));
        // Each half-second wait lets the pick animation run before the next event. SetPicked and
        // then PickInHand are sent in the order the pick clip fires them.
        Engine.Run(0.5f);
        Player.SendMessage("SetPicked");
        Engine.Run(0.5f);
        Player.SendMessage("PickInHand");
    }

    /// <summary>Walks to the drop place, presses Pickup and sends the drop clip's event.</summary>
    internal static void DropAtPlace()
    {
        Assert.True(WalkToPickup());
        Assert.True(Scenes.Tap("pickup"));
        // The drop needs only the one PickInHand event, sent after a second.
        Engine.Run(1);
        Player.SendMessage("PickInHand");
    }

    [Fact]
    public void PickingAnItemAndDroppingItOnItsPlaceCompletesTheTask()
    {
        PlayCarry(DropItemTask("Box"), StartTasks()[1]);
        GameObject box = GameObject.Find("Box");
        Animator animator = Player.GetComponent<Animator>();
        // One PickGroundObjects instance serves both the pick and the drop states.
        var holdItem = new PickGroundObjects();
        Engine.AddStateBehaviour(animator, "PickAndHoldItem", holdItem);
        Engine.AddStateBehaviour(animator, "PickAndHoldIteRev", holdItem);
        PickUp();
        Assert.Same(box, Player.GetComponent<InteractionManager>().ToPickUp);
        Assert.Equal("PickAndHoldItem", Engine.AnimatorState(animator));
        // The HoldItem parameter stays true while the box is held.
        Assert.Equal(true, Engine.AnimatorParameter(animator, "HoldItem"));
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, box.transform.parent);
        Assert.True(box.GetComponent<PickableItemStats>().isPicked);
        Assert.False(PickupShown);
        // The hand's own IK target holds the right hand only while isActive is on.
        HandPosition hand = Player.GetComponent<HandPosition>();
        hand.target = box.transform;
        hand.isActive = true;
        Engine.Step();
        // With isActive on, the right-hand IK goal has full position weight.
        Assert.Equal(1f, Engine.AnimatorIKGoal(animator, AvatarIKGoal.RightHand).positionWeight);
        hand.isActive = false;
        Engine.Step();
        // With isActive off, the position weight drops back to 0.
        Assert.Equal(0f, Engine.AnimatorIKGoal(animator, AvatarIKGoal.RightHand).positionWeight);

        DropAtPlace();
        // The box is under Spot, which is under DropPlace, and sits exactly on Spot.
        Assert.Equal("DropPlace", box.transform.parent.parent.name);
        Assert.Equal(box.transform.parent.position, box.transform.position);
        Assert.Equal(false, Engine.AnimatorParameter(animator, "HoldItem"));
        // The task moves on within 10 seconds and is still there 3 seconds later, so it did not
        // move on twice.
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 10));
        Engine.Run(3);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void APickupItemIsHeldUntilItsDropPlaceAndThenDropped()
    {
        // A PickupItem-tagged item has no PickableItemStats.
        QuestSystem.Task task = CarryTask("Candles", "PickupItem", 3, 9);
        GameObject candles = task.TaskPrefab.transform.Find("Candles").gameObject;
        task.TaskPrefab.transform.Find("DropPlace").tag = "dropPlace";
        // Its DropTask aims at DropPlace itself, so after the drop its parent is DropPlace
        // directly.
        candles.AddComponent<DropTask>().DropPosition = task.TaskPrefab.transform.Find("DropPlace");
        candles.GetComponent<DropTask>().dropaschild = true;
        PlayCarry(task, StartTasks()[1]);
        candles = GameObject.Find("Candles");
        PickUp();
        Assert.Equal("PickAndHoldItem", Engine.AnimatorState(Player.GetComponent<Animator>()));
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, candles.transform.parent);
        // The held candles sit off the hand's own origin.
        Assert.NotEqual(Vector3.zero, candles.transform.localPosition);

        DropAtPlace();
        Assert.Equal("PickAndHoldIteRev", Engine.AnimatorState(Player.GetComponent<Animator>()));
        Assert.Equal("DropPlace", candles.transform.parent.name);
        // After the drop, the hand no longer reports a grabbed item.
        Assert.False(Player.GetComponent<HandPosition>().Grabed);
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 10));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnIkItemIsGrabbedWithBothHandsAndLetGoAtItsDropPlace()
    {
        QuestSystem.Task task = CarryTask("Crate", "IkPick", 3, 9);
        GameObject crate = task.TaskPrefab.transform.Find("Crate").gameObject;
        var stats = crate.AddComponent<IkPickUpObjectStats>();
        stats.leftHandTarget = Scenes.Child(crate, "LHand").transform;
        stats.rightHandTarget = Scenes.Child(crate, "RHand").transform;
        // IK items go to a place tagged IkDrop rather than dropPlace.
        task.TaskPrefab.transform.Find("DropPlace").tag = "IkDrop";
        PlayCarry(task, StartTasks()[1]);
        crate = GameObject.Find("Crate");
        GameObject place = GameObject.Find("DropPlace");
        FullBodyBipedIK ik = Player.GetComponent<FullBodyBipedIK>();

        Assert.True(WalkToPickup());
        Assert.True(Scenes.Tap("pickup"));
        // Three seconds covers the two-hand grab.
        Engine.Run(3);
        Assert.True(crate.GetComponent<IkPickUpObjectStats>().isPicked);
        // The crate rides on the player, the right hand has full IK weight, the left hand sits on
        // LHand, and the player is free to walk.
        Assert.Same(Player.transform, crate.transform.parent);
        Assert.Equal(1f, ik.solver.rightHandEffector.positionWeight);
        Assert.Equal(crate.transform.Find("LHand").position, ik.solver.leftHandEffector.position);
        Assert.False(Player.GetComponent<PlayerController>().isBusy);

        Assert.True(WalkToPickup());
        // With the crate held, the pickup button now points at the drop place.
        Assert.Same(place, Player.GetComponent<InteractionManager>().ToPickUp);
        Assert.True(Scenes.Tap("pickup"));
        Engine.Run(4);
        Assert.False(crate.GetComponent<IkPickUpObjectStats>().isPicked);
        Assert.NotSame(Player.transform, crate.transform.parent);
        // The crate is let go within 0.1 of the drop place, and the hand's IK weight returns to 0.
        Assert.True(Vector3.Distance(place.transform.position, crate.transform.position) < 0.1f);
        Assert.Equal(0f, ik.solver.rightHandEffector.positionWeight);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PickingTheShovelHandsItToThePlantingTask()
    {
        QuestSystem.Task task = DropItemTask("Shovel");
        var planting = task.TaskPrefab.AddComponent<Level4_Planting>();
        planting.shovelPickPosition = Scenes.Child(task.TaskPrefab, "ShovelPickPosition").transform;
        // The shovel's pick position is (1, 0, 2.5), and the player is expected to be moved onto
        // it.
        planting.shovelPickPosition.position = new Vector3(1, 0, 2.5f);
        planting.handTarget = Scenes.Child(task.TaskPrefab, "HandTarget").transform;
        PlayCarry(task, StartTasks()[1]);
        PickUp();
        CharacterIK ik = Player.GetComponent<CharacterIK>();
        // Picking the shovel turns on CharacterIK with HandTarget as the right-hand target.
        Assert.True(ik.isActiveIK);
        Assert.Same(GameObject.Find("HandTarget").transform, ik.Hand_Target_R);
        Assert.Equal(new Vector3(1, 0, 2.5f), Player.transform.position);
        Engine.Run(0.2f);
        var goal = Engine.AnimatorIKGoal(Player.GetComponent<Animator>(), AvatarIKGoal.RightHand);
        // After 0.2 seconds, the right-hand IK goal is on HandTarget with some weight.
        Assert.Equal(GameObject.Find("HandTarget").transform.position, goal.position);
        Assert.True(goal.positionWeight > 0);
    }

    [Fact]
    public void ATableItemIsRefusedAtTheRacksAndDroppedOnTheTable()
    {
        QuestSystem.Task task = DropItemTask("plate_Table", 3, 13);
        // The drop place is renamed Table and stands at z 13, beyond the racks at z 7.
        task.TaskPrefab.transform.Find("DropPlace").name = "Table";
        GameObject racks = Scenes.Child(task.TaskPrefab, "Racks");
        // The racks are also tagged dropPlace and lie on the way to the table.
        racks.tag = "dropPlace";
        racks.transform.position = new Vector3(0, 0.5f, 7);
        racks.AddComponent<BoxCollider>().isTrigger = true;
        PlayCarry(task, StartTasks()[1]);
        GameObject plate = GameObject.Find("plate_Table");
        PickUp();
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Player.transform.position.z > 7, 10));
        // Past the racks, no pickup button shows, so the racks do not take the plate.
        Assert.False(PickupShown);
        DropAtPlace();
        // The plate ends under the Table's Spot.
        Assert.Equal("Table", plate.transform.parent.parent.name);
    }

    [Fact]
    public void AnItemWhoseDropTaskIsOffGoesBackToTheGround()
    {
        QuestSystem.Task task = DropItemTask("Baby");
        // With its DropTask off, the baby has no drop target.
        task.TaskPrefab.transform.Find("Baby").GetComponent<DropTask>().enabled = false;
        PlayCarry(task, StartTasks()[1]);
        GameObject baby = GameObject.Find("Baby");
        PickUp();
        DropAtPlace();
        Assert.Null(baby.transform.parent);
        // The baby goes back to its ground spot at (0, 0.5, 3), unparented and not picked.
        Assert.Equal(new Vector3(0, 0.5f, 3), baby.transform.position);
        Assert.False(baby.GetComponent<PickableItemStats>().isPicked);
        Engine.Run(3);
        // The task does not move on, so the carry task is still current 3 seconds later.
        Assert.Equal("CarryBaby(Clone)", CurrentTask);
    }

    /// <summary>A pick-and-drop task, then another: each drop branch completes its task once, so the
    /// second task is not skipped.</summary>
    [Theory]
    [InlineData("Seeds")]
    [InlineData("TeddySitting")]
    [InlineData("Deco6")]
    [InlineData("Socks")]
    [InlineData("SnowBaby")]
    [InlineData("Baby")]
    public void EachDropBranchCompletesItsTaskOnce(string item)
    {
        QuestSystem.Task task = DropItemTask(item);
        GameObject prefab = task.TaskPrefab;
        // The branches below add what each drop branch looks for; other items need nothing extra.
        if (item == "Deco6")
        {
            var targets = Scenes.Child(prefab, "Positions").AddComponent<DropPlaceTargets>();
            targets.glow6 = Scenes.Child(targets.gameObject, "Glow6");
        }
        if (item == "Socks") prefab.AddComponent<SocksTask>();
        if (item == "SnowBaby")
        {
            // For SnowBaby, the spot is renamed SnowSpot and given a Mark child, with PlantingPos
            // at z 9, level with the drop place.
            prefab.transform.Find("DropPlace/Spot").name = "SnowSpot";
            Scenes.Child(prefab.transform.Find("DropPlace/SnowSpot").gameObject, "Mark");
            Scenes.Child(prefab, "PlantingPos").transform.position = new Vector3(0, 0, 9);
            Scenes.Child(prefab, "PlantingCam");
        }
        if (item == "Baby")
        {
            prefab.AddComponent<BabyBehavior>();
        }
        PlayCarry(task, StartTasks()[1]);
        PickUp();
        DropAtPlace();
        // Five seconds on, the quest must be on the next task with no extra completion logged, so
        // the second task was not skipped.
        Engine.Run(5);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
        Assert.Empty(Engine.Errors);
    }
}
