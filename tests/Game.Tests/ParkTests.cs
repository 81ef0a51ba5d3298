/*
 * Drives three level 5 tasks through the World harness with traffic on. In the first, two
 * neighbours on the player's path are asked in turn. Each gains an NPC_Follow_Level5 aimed at the
 * hidden ParkPos, and ParkPos must appear only after the last one agrees. In the second, a cleaner
 * and three trash triggers are placed, and the cleaner's pick messages are sent whenever its
 * animator is in TrashPick, until all trash is gone and the task advances. The third links a
 * walk-to-car task to a drive task through a door opener and checks when the car is handed over.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Level 5: neighbours asked to clean the park (Level5_ParkCleanStory, NPC_Follow_Level5),
/// and the park cleaned with the cleaner (Level5_CleanPark, CleanerMan_Level5, GarbageTriggerScript).</summary>
public class ParkTests : World
{
    [Fact]
    public void AskedNeighboursFollowInTurnAndTheParkEndsTheTask()
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("ParkStory");
        GameObject prefab = task.TaskPrefab;
        var story = prefab.AddComponent<Level5_ParkCleanStory>();
        story.ParkPos = PersuadeTests.UseItem(prefab, "ParkPos", 12);
        // UseItem tags it for the Use button. Untagging it leaves ParkPos a plain trigger that is
        // reached by walking into it, which the final RunUntil relies on.
        story.ParkPos.tag = "Untagged";
        story.ParkPos.AddComponent<EndPointReached_Level8>();
        story.ParkPos.SetActive(false);
        story.neighbors = new GameObject[2];
        story.glows = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The neighbours stand at z 3 and z 7 (3 + 4 * i).
            GameObject npc = story.neighbors[i] = PersuadeTests.UseItem(prefab, "ParkCleanNeighbour" + i, 3 + 4 * i);
            npc.AddComponent<Animator>();
            npc.AddComponent<NavMeshAgent>();
            npc.AddComponent<NPC_Follow_Level5>().target = story.ParkPos.transform;
            story.glows[i] = Scenes.Child(npc, "Glow");
            story.glows[i].SetActive(false);
        }
        // Only the first neighbour starts askable. The loop's second WalkAndUse relies on the
        // story making the second one askable after the first agrees.
        story.neighbors[1].tag = "Untagged";
        story.neighbors[1].GetComponent<BoxCollider>().enabled = false;
        BusTests.PlayWithTraffic(null, task, StartTasks()[1]);
        for (int i = 0; i < 2; i++)
        {
            GameObject npc = GameObject.Find("ParkCleanNeighbour" + i);
            PersuadeTests.WalkAndUse();
            // The question shows at once, the answer after 2.5 s, and the follow flag is set about
            // 2 s after that.
            Assert.Equal("Will you come with me to clean the park?", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
            Assert.Equal("TrafficPlayer", npc.tag);
            Engine.Run(2.5f);
            Assert.Equal("Sure, See you in the park!", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
            Engine.Run(2);
            Assert.True(npc.GetComponent<NPC_Follow_Level5>().follow);
            // ParkPos is expected to be active only after the last neighbour (i == 1) has agreed.
            Assert.Equal(i == 1, GameObject.Find("ParkPos") != null);
        }
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 20));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCleanerPicksEveryPieceOfTrashAndTheTaskEnds()
    {
        QuestSystem.Task task = PersuadeTests.TaskPrefab("CleanPark");
        GameObject prefab = task.TaskPrefab;
        prefab.AddComponent<Level5_CleanPark>().initPos = Scenes.Child(prefab, "Init").transform;
        // The cleaner starts at (5, 0, 0). The trash pieces are placed at x 8 and z 0, 2 and 4.
        GameObject cleaner = NeighbourBoxesTests.At(prefab, "Cleaner", new Vector3(5, 0, 0));
        cleaner.AddComponent<Animator>();
        cleaner.AddComponent<NavMeshAgent>();
        var man = cleaner.AddComponent<CleanerMan_Level5>();
        man.StickPos = Scenes.Child(cleaner, "Stick").transform;
        man.finalPos = NeighbourBoxesTests.At(prefab, "CleanerEnd", new Vector3(5, 0, -4)).transform;
        for (int i = 0; i < 3; i++)
        {
            GameObject trash = NeighbourBoxesTests.At(prefab, "Trash" + i, new Vector3(8, 0, 2 * i));
            trash.AddComponent<BoxCollider>().isTrigger = true;
            trash.AddComponent<GarbageTriggerScript>();
        }
        // The kinematic Rigidbody lets the cleaner's capsule raise trigger messages against the
        // trash colliders while the NavMeshAgent moves it.
        cleaner.AddComponent<CapsuleCollider>();
        cleaner.AddComponent<Rigidbody>().isKinematic = true;
        BusTests.PlayWithTraffic(player =>
        {
            // The bag and stick are given to the player's InteractionManager in the setup
            // callback, before play starts. The bag is asserted visible at start and gone at the
            // end.
            player.GetComponent<InteractionManager>().TrashBag = Scenes.Child(player, "TrashBag");
            player.GetComponent<InteractionManager>().TrashStick = Scenes.Child(player, "TrashStick");
        }, task, StartTasks()[1]);
        Assert.True(GameObject.Find("TrashBag").activeSelf);
        cleaner = GameObject.Find("Cleaner");
        Animator animator = cleaner.GetComponent<Animator>();
        Assert.True(RunUntil(() =>
        {
            // The cleaner's pick clip sends OnStick, then ThrowTrash.
            if (cleaner && Engine.AnimatorState(animator) == "TrashPick" && cleaner.GetComponent<CleanerMan_Level5>().trash)
            {
                cleaner.SendMessage("OnStick");
                cleaner.SendMessage("ThrowTrash");
            }
            return CurrentTask == "GoToTennisCourt(Clone)";
        }, 40));
        // Every GarbageTriggerScript must have been destroyed by the time the task advances.
        Assert.Empty(Object.FindObjectsOfType<GarbageTriggerScript>());
        Assert.Null(GameObject.Find("TrashBag"));
        Assert.Empty(Engine.Errors);
    }
    /// <summary>To the bank: past the arrow's trigger, Use on the car's door, the player takes the handle,
    /// gets in and the walk ends once; the drive's step hides the HUD and hands over the car after 5 s.</summary>
    [Fact]
    public void ThePlayerGetsInTheCarAndTheDriveToTheBankHandsOverTheCar()
    {
        QuestSystem.Task walk = PersuadeTests.TaskPrefab("WalkToCar"), drive = PersuadeTests.TaskPrefab("DriveToBank");
        GameObject prefab = walk.TaskPrefab;
        GameObject door = PersuadeTests.UseItem(prefab, "CarDoor", 6);
        Scenes.Child(door, "DoorModel").AddComponent<DoorMesh>();
        // The Open child is turned -70 degrees about y, which the Rotate type of DoorOpener uses.
        Scenes.Child(door, "Open").transform.localEulerAngles = new Vector3(0, -70, 0);
        var opener = door.AddComponent<DoorOpener>();
        opener.TaskName = "level5_DRIVEtObANK";
        opener.Type = DoorOpener.DoorOpenType.Rotate;
        // CarWalk at z 3 is untagged, leaving a plain trigger on the way to the car door at z 6.
        var scene = PersuadeTests.UseItem(prefab, "CarWalk", 3).AddComponent<trigger_drivescene_lvl5_1>();
        scene.tag = "Untagged";
        scene.arrow = Scenes.Child(prefab, "Arrow");
        Scenes.Child(prefab, "Jump Indicator");
        scene.nearCar_PosTransform = NeighbourBoxesTests.At(prefab, "NearCar", new Vector3(1, 0, 5)).transform;
        scene.handle_pos = Scenes.Child(door, "Handle").transform;
        scene.car_door = door.transform;
        var bank = drive.TaskPrefab.AddComponent<drive2bank_2>();
        bank.cam_follow_car = Scenes.Child(drive.TaskPrefab, "player_car").transform;
        // Both tasks are queued ahead of the start list's second task, so finishing the walk
        // starts the drive.
        BusTests.PlayWithTraffic(null, walk, drive, StartTasks()[1]);
        var refs = Object.FindObjectOfType<References>();
        // The References car UI and exit button are attached after play starts. CarUI starts
        // hidden so the hand-over can be seen turning it on.
        refs.CarUI = Scenes.Child(refs.gameObject, "CarUI");
        refs.CarUI.SetActive(false);
        refs.ExitFromCarButton = Scenes.Child(refs.gameObject, "ExitCar");
        PersuadeTests.WalkAndUse();
        Assert.Null(GameObject.Find("Arrow"));
        // The player is expected to be moved to the NearCar point, (1, 0, 5).
        Assert.Equal(new Vector3(1, 0, 5), Player.transform.position);
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Assert.True(RunUntil(() => CurrentTask == "DriveToBank(Clone)", 10));
        Assert.Null(GameObject.Find("CarDoor"));
        Assert.False(refs.GamePlayUI.activeSelf);
        // At 4.5 s the car is still untagged, and by 5.5 s it carries TrafficPlayer, which
        // brackets the 5 s hand-over.
        Engine.Run(4.5f);
        Assert.Equal("Untagged", GameObject.Find("player_car").tag);
        Engine.Run(1);
        Assert.Equal("TrafficPlayer", GameObject.Find("player_car").tag);
        Assert.True(refs.CarUI.activeSelf && !refs.ExitFromCarButton.activeSelf);
        Assert.Equal("DriveToBank(Clone)", CurrentTask);
        Assert.Empty(Engine.Errors);
    }
}
