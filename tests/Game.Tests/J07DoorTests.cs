using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>J07 doors and lids: DoorOpener, DoorMesh, OpenBehaviour, FridgeTask, TergetGet.</summary>
public class J07DoorTests : World
{
    static BoxCollider Trigger(GameObject go, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        return box;
    }

    /// <summary>A door prefab: the opener with its trigger and its "Open"/"Close" poses, and the mesh.</summary>
    static DoorOpener Door(DoorOpener.DoorOpenType type, DoorOpener.DoorOpenCondition condition)
    {
        var frame = new GameObject("DoorFrame");
        frame.transform.position = new Vector3(0, 0, 5);
        Trigger(frame, new Vector3(3, 2, 3));
        Transform open = Scenes.Child(frame, "Open").transform;
        open.localPosition = new Vector3(1.5f, 0, 0);
        open.localRotation = Quaternion.Euler(0, 90, 0);
        Scenes.Child(frame, "Close");
        // The mesh's Name is set in the Inspector before its Awake.
        GameObject model = Scenes.Child(frame, "DoorModel");
        model.SetActive(false);
        model.AddComponent<DoorMesh>().Name = "Main_Door";
        model.SetActive(true);
        var opener = frame.AddComponent<DoorOpener>();
        opener.targetName = "Main_Door";
        opener.TaskName = "";
        opener.Type = type;
        opener.openCondition = condition;
        return opener;
    }

    /// <summary>Records the doors' onDoorOpen events while the action runs.</summary>
    static List<(bool, string)> DoorEvents(System.Action action)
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
            Engine.SetAxis("Vertical", 1);
            Assert.True(RunUntil(() => door.isOpen, 10));
            Engine.Run(1.5f);
        });
        Assert.Equal(door.transform.Find("Open").position, mesh.position);
        Assert.Equal(new[] { (true, "Main_Door") }, heard);
    }

    [Fact]
    public void ClosingARotatingDoorTellsItIsClosed()
    {
        Play(StartTasks());
        DoorOpener door = Door(DoorOpener.DoorOpenType.Rotate, DoorOpener.DoorOpenCondition.Manual);
        Transform mesh = door.transform.Find("Main_Door");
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
    }
}
