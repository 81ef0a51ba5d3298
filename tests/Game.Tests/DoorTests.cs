/*
 * Tests doors and lids that are built in code around the player. These are a DoorOpener frame
 * whose mesh slides or turns to its "Open" pose, a fridge whose lid opens and frees the meat for
 * pick-up, and a cupboard trigger that opens an animator and arms a remote. Door and Fridge build
 * the objects, WalkTo moves the player along z, and DoorEvents listens to the static onDoorOpen
 * event only while its action runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Doors and lids: DoorOpener, DoorMesh, OpenBehaviour, FridgeTask, TergetGet.</summary>
public class DoorTests : World
{
    /// <summary>
    /// Every caller asks for 3 by 2 by 3, so a trigger on an object at z 5 spans z 3.5 to 6.5.
    /// </summary>
    static BoxCollider Trigger(GameObject go, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return box;
    }

    /// <summary>A door prefab: the opener with its trigger and its "Open"/"Close" poses, and the mesh.</summary>
    internal static DoorOpener Door(DoorOpener.DoorOpenType type, DoorOpener.DoorOpenCondition condition)
    {
        var frame = new GameObject("DoorFrame");
        frame.transform.position = new Vector3(0, 0, 5);
        Trigger(frame, new Vector3(3, 2, 3));
        Transform open = Scenes.Child(frame, "Open").transform;
        // The Open pose is 1.5 units to the side and turned 90 degrees; sliding doors end at its
        // position and rotating doors at its rotation.
        open.localPosition = new Vector3(1.5f, 0, 0);
        open.localRotation = Quaternion.Euler(0, 90, 0);
        Scenes.Child(frame, "Close");
        // The mesh's Name is set in the Inspector before its Awake.
        GameObject model = Scenes.Child(frame, "DoorModel");
        model.SetActive(false);
        model.AddComponent<DoorMesh>().Name = "Main_Door";
        model.SetActive(true);
        var opener = frame.AddComponent<DoorOpener>();
        // targetName matches the mesh's Name; the tests then find the mesh under the frame as
        // Main_Door.
        opener.targetName = "Main_Door";
        opener.TaskName = "";
        opener.Type = type;
        opener.openCondition = condition;
        return opener;
    }

    /// <summary>Records the doors' onDoorOpen events while the action runs.</summary>
    internal static List<(bool, string)> DoorEvents(System.Action action)
    {
        var heard = new List<(bool, string)>();
        DoorOpener.OnDoorOpen listener = (open, task) => heard.Add((open, task));
        DoorOpener.onDoorOpen += listener;
        try { action(); }
        finally { DoorOpener.onDoorOpen -= listener; }
        return heard;
    }

    [Fact]
    public void AnAutomaticDoorSlidesOpenForThePlayer()
    {
        Play(StartTasks());
        DoorOpener door = Door(DoorOpener.DoorOpenType.Slide, DoorOpener.DoorOpenCondition.Auto);
        Transform mesh = door.transform.Find("Main_Door");
        var heard = DoorEvents(() =>
        {
            // Walking forward from the start brings the player into the trigger, and that alone
            // opens the Auto door.
            Engine.SetAxis("Vertical", 1);
            Assert.True(RunUntil(() => door.isOpen, 10));
            // isOpen turns true as the door starts to move; 1.5 more seconds let the slide finish.
            Engine.Run(1.5f);
        });
        Assert.Equal(door.transform.Find("Open").position, mesh.position);
        // Exactly one event is raised, carrying true and the mesh's name.
        Assert.Equal(new[] { (true, "Main_Door") }, heard);
    }

    [Fact]
    public void ClosingARotatingDoorTellsItIsClosed()
    {
        Play(StartTasks());
        DoorOpener door = Door(DoorOpener.DoorOpenType.Rotate, DoorOpener.DoorOpenCondition.Manual);
        Transform mesh = door.transform.Find("Main_Door");
        // One step lets the door and its mesh run their start-up before Open is called.
        Engine.Step(0.1f);
        var heard = DoorEvents(() =>
        {
            door.Open();
            Engine.Run(1.5f);
            Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), mesh.rotation) < 0.1f);
            door.Close();
            Engine.Run(1.5f);
        });
        Assert.True(Quaternion.Angle(Quaternion.identity, mesh.rotation) < 0.1f);
        Assert.Equal(new[] { (true, "Main_Door"), (false, "Main_Door") }, heard);
        // A door that closes by its local rotation tells the same.
        door.UseLocalRotation = true;
        heard = DoorEvents(() => { door.Open(); Engine.Run(1.5f); door.Close(); Engine.Run(1.5f); });
        Assert.True(Quaternion.Angle(Quaternion.identity, mesh.rotation) < 0.1f);
        Assert.Equal(new[] { (true, "Main_Door"), (false, "Main_Door") }, heard);
    }

    /// <summary>The fridge prefab: its door is an "OpenItem" lid with OpenBehaviour, the meat inside is
    /// a pickup item whose collider FridgeTask switches.</summary>
    static FridgeTask Fridge()
    {
        var fridge = new GameObject("Fridge").AddComponent<FridgeTask>();
        fridge.transform.position = new Vector3(0, 0, 5);
        GameObject door = Scenes.Child(fridge.gameObject, "FridgeDoor");
        door.tag = "OpenItem";
        Trigger(door, new Vector3(3, 2, 3));
        var lid = door.AddComponent<OpenBehaviour>();
        lid.Object = Scenes.Child(door, "DoorModel").transform;
        lid.Target = Scenes.Child(door, "OpenPose").transform;
        lid.Target.localPosition = new Vector3(1, 0, 0);
        GameObject meat = Scenes.Child(fridge.gameObject, "Meat");
        meat.tag = "PickupItem";
        // FridgeTask is handed the meat's trigger, which starts disabled and is switched on once
        // the lid has opened.
        fridge.MeatColliderActive = Trigger(meat, new Vector3(3, 2, 3));
        fridge.MeatColliderActive.enabled = false;
        return fridge;
    }

    /// <summary>
    /// Positions within 0.05 units count as reached.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.05f; }

    /// <summary>Walks the player up to z, or back to the start, and stops.</summary>
    static void WalkTo(float z)
    {
        // Facing is set before walking: going from 0 to 4 faces forward, and returning from 4 to 0
        // faces backward.
        Player.transform.forward = z > Player.transform.position.z ? Vector3.forward : Vector3.back;
        Engine.SetAxis("Vertical", 1);
        // Walking stops within 0.3 of the target; z 4 lies inside the 3.5 to 6.5 span of a trigger
        // at z 5, and z 0 lies outside it.
        Assert.True(RunUntil(() => Mathf.Abs(Player.transform.position.z - z) < 0.3f, 10));
        Engine.SetAxis("Vertical", 0);
        // A short settle lets trigger entries and exits run before the asserts.
        Engine.Run(0.2f);
    }

    [Fact]
    public void TheFridgeOpensForThePlayerAndItsMeatBecomesPickable()
    {
        Play(StartTasks());
        FridgeTask fridge = Fridge();
        OpenBehaviour lid = fridge.GetComponentInChildren<OpenBehaviour>();
        WalkTo(4);
        // Standing in the lid's trigger makes the lid the object to open, while the meat is still
        // not pickable.
        Assert.Same(lid.gameObject, Player.GetComponent<InteractionManager>().ToOpen);
        Assert.False(fridge.MeatColliderActive.enabled);
        // Three seconds let the lid reach its pose; by then the meat's trigger is on and the meat
        // is the item to pick up.
        Engine.Run(3);
        Assert.True(Near(lid.Target.position, lid.Object.position));
        Assert.Same(fridge.MeatColliderActive.gameObject, Player.GetComponent<InteractionManager>().ToPickUp);
        Assert.NotNull(GameObject.Find("pickup"));
    }

    [Fact]
    public void WalkingAwayFromTheOpenFridgeAndBackLeavesItsMeatPickable()
    {
        Play(StartTasks());
        FridgeTask fridge = Fridge();
        OpenBehaviour lid = fridge.GetComponentInChildren<OpenBehaviour>();
        WalkTo(4);
        Engine.Run(2);
        WalkTo(0);
        // Leaving the trigger clears the item to pick up.
        Assert.Null(Player.GetComponent<InteractionManager>().ToPickUp);
        WalkTo(4);
        Engine.Run(2);
        Assert.True(Near(lid.Target.position, lid.Object.position));
        // The meat's trigger stays on when the player comes back to the open fridge.
        Assert.True(fridge.MeatColliderActive.enabled);
        Assert.Same(fridge.MeatColliderActive.gameObject, Player.GetComponent<InteractionManager>().ToPickUp);
    }

    [Fact]
    public void TheCupboardOpensNearThePlayerAndClosesBehindThem()
    {
        Play(StartTasks());
        var cupboard = new GameObject("Cupboard");
        var doors = cupboard.AddComponent<Animator>();
        // The cupboard's animator reaches TergetGet only through DoorToOpen on the References
        // singleton.
        SingletonForScripts<References>.Instance.DoorToOpen = cupboard;
        var near = new GameObject("CupboardTrigger");
        near.transform.position = new Vector3(0, 0, 5);
        Trigger(near, new Vector3(3, 2, 3));
        var remote = Scenes.Child(near, "Remote");
        remote.tag = "PickupItem";
        var grip = remote.AddComponent<BoxCollider>();
        grip.enabled = false;
        near.AddComponent<TergetGet>().Remote = remote;

        WalkTo(4);
        // Entering the trigger enables the remote's grip at once, and the animator reaches Open
        // within 0.6 seconds.
        Assert.True(grip.enabled);
        Engine.Run(0.6f);
        Assert.Equal("Open", Engine.AnimatorState(doors));
        WalkTo(0);
        // Leaving the trigger disables the grip again and closes the cupboard.
        Assert.False(grip.enabled);
        Engine.Run(0.6f);
        Assert.Equal("Close", Engine.AnimatorState(doors));
    }
}
