/*
 * Builds the connection board used by both errands: three turnable pipe tiles on the path plus a
 * house tile, with a timer. It then builds two tasks around it. In the electricity errand, the
 * main supply opens the board loaded from Games/NewElectricity. The leaking pipe is a drop place
 * that takes a tool, then a pipe, and then shows the board. Solve taps each path tile until its
 * PipeObject reports connected. The tests check that the house lights and the errand advances
 * once, that a wrong tool is refused with a dialog line, and that an unsolved board fails only
 * when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Fix the pipe (FixPipe, the pipe puzzle PipeObject/PipeTaskCompletion/handle_Connectivity) and
/// restore electricity (restoring_electricity, trigger_arrow, the Games/NewElectricity board, Level15_Electricity).</summary>
public class ConnectTests : ErrandWorld
{
    /// <summary>The connection board: three tiles the player turns and a house, against a one-minute timer.</summary>
    static GameObject Board(GameObject board)
    {
        board.AddComponent<Canvas>();
        var game = board.AddComponent<PipeTaskCompletion>();
        // The board's layout is scaled against a 1920x1080 reference resolution.
        game.refRes = new Vector2(1920, 1080);
        game.TotalTime = 1;
        game.puzzleBg = Scenes.Child(board, "Background").transform;
        game.timeFill = Scenes.Child(board, "Time").AddComponent<Image>();
        game.progressFill = Scenes.Child(board, "Progress").AddComponent<Image>();
        game.WinParticles = Scenes.Child(board, "Win").AddComponent<ParticleSystem>();
        board.AddComponent<handle_Connectivity>().tutorialImg = Scenes.Child(board, "Tutorial");
        for (int i = 0; i < 4; i++)
        {
            GameObject tile = Scenes.Child(board, i < 3 ? "Tile" + i : "house");
            // Tiles start turned 0, 90, 180 and 270 degrees. The first three are on the path, and
            // the fourth is the house, off the path.
            tile.transform.localEulerAngles = new Vector3(0, 0, 90 * i);
            tile.AddComponent<Image>().sprite = Engine.BlankSprite("pipe");
            tile.AddComponent<Button>();
            var pipe = tile.AddComponent<PipeObject>();
            // Tile 1 is straight; the others are curves.
            pipe.type = i == 1 ? PipeObject.PipeType.straight : PipeObject.PipeType.curve;
            pipe.isPartOfPath = i < 3;
            pipe.connected = Engine.BlankSprite("lit");
        }
        return board;
    }

    /// <summary>Taps each tile until it sits in its place.</summary>
    static void Solve()
    {
        for (int i = 0; i < 3; i++)
            for (int taps = 0; !GameObject.Find("Tile" + i).GetComponent<PipeObject>().isConnected; taps++)
            {
                // A tile still not connected after four taps fails the test instead of looping
                // forever.
                Assert.True(taps < 4);
                Assert.True(Scenes.Tap("Tile" + i));
            }
    }

    static readonly Vector3 Supply = new Vector3(0, 0, 5);

    /// <summary>The dark house with the main supply's door; the board comes from Games/NewElectricity.</summary>
    static QuestSystem.Task Electricity()
    {
        QuestSystem.Task task = Errand("RestoreElectricity", out GameObject prefab);
        // Lighting up is expected to remove the Dark child.
        prefab.AddComponent<restoring_electricity>().lightUp = Scenes.Child(prefab, "Dark");
        GameObject supply = Spot(prefab, "main_supply", Supply);
        var arrow = supply.AddComponent<trigger_arrow>();
        arrow.arrow = Scenes.Child(supply, "Arrow");
        arrow.handle = Scenes.Child(supply, "Handle").transform;
        arrow.pos = Scenes.Child(supply, "Stand").transform;
        // The player's stand point is 1 in front of the supply, at local z -1.
        arrow.pos.localPosition = new Vector3(0, 0, -1);
        // The Open point at local x 1 sends the board door to (1, 0, 5), supply (0, 0, 5) plus (1,
        // 0, 0), as the first test checks.
        Scenes.Child(supply, "Open").transform.localPosition = new Vector3(1, 0, 0);
        Scenes.Child(supply, "Close");
        var door = supply.AddComponent<DoorOpener>();
        // targetName matches the DoorMesh Name set just below.
        door.targetName = "Electricity";
        door.curve = AnimationCurve.Linear(0, 0, 1, 1);
        Scenes.Child(supply, "BoardDoor").AddComponent<DoorMesh>().Name = "Electricity";
        prefab.AddComponent<Level15_Electricity>();
        // The board is registered under this path so the electricity task can load it.
        Engine.RegisterPrefab("Games/NewElectricity", Board(Engine.Prefab("NewElectricity")));
        return task;
    }

    [Fact]
    public void TheMainSupplyOpensTheBoardAndConnectingItLightsTheHouseOnce()
    {
        PlayErrand(Electricity(), StartTasks()[1]);
        Use(Supply);
        // Using the supply makes the player busy until the errand ends.
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        // 3.5 seconds covers the door opening and the board appearing.
        Engine.Run(3.5f);
        Assert.False(Object.FindObjectOfType<trigger_arrow>().arrow.activeSelf);
        Assert.False(GameObject.Find("Dark"));
        Assert.Equal(new Vector3(1, 0, 5), GameObject.Find("Electricity").transform.position);
        Assert.True(GameObject.Find("Tutorial"));
        Solve();
        Assert.False(GameObject.Find("Tutorial"));
        Engine.Run(1);
        // Once solved, the house tile's image shows its connected sprite.
        Assert.Equal(GameObject.Find("house").GetComponent<PipeObject>().connected, GameObject.Find("house").GetComponent<Image>().sprite);
        AdvancedOnce();
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
    }

    static readonly Vector3 Leak = new Vector3(0, 0, 6);
    /// <summary>
    /// Item x positions in order of arrival: the first at -3, the second at 3, the third at -6, so
    /// at most three items.
    /// </summary>
    static readonly float[] Shelf = { -3, 3, -6 };

    /// <summary>The leaking pipe (a drop place: the leak's trigger, then the pipe's), its board, and a tool and a pipe to bring.</summary>
    static QuestSystem.Task LeakingPipe(params string[] items)
    {
        QuestSystem.Task task = Errand("FixPipe", out GameObject prefab);
        GameObject spot = Spot(prefab, "Pipe", Leak, "dropPlace");
        // The pipe spot needs its own trigger collider as a drop place.
        spot.AddComponent<BoxCollider>().isTrigger = true;
        var fix = spot.AddComponent<FixPipe>();
        fix.leakage = Scenes.Child(spot, "Leakage");
        fix.hole = Scenes.Child(spot, "Hole");
        fix.pipeMarker = Scenes.Child(spot, "Marker");
        fix.glows = new[] { Scenes.Child(spot, "ToolGlow"), Scenes.Child(spot, "PipeGlow") };
        fix.MiniGame = Board(Scenes.Child(prefab, "Board"));
        // The board stays hidden until the tool and the pipe have been brought.
        fix.MiniGame.SetActive(false);
        Transform place = Scenes.Child(spot, "Spot").transform;
        for (int i = 0; i < items.Length; i++)
            Item(prefab, items[i], new Vector3(Shelf[i], 0.5f, 0)).gameObject.AddComponent<DropTask>().DropPosition = place;
        return task;
    }

    /// <summary>Brings the item at x to the pipe and drops it there, as the drop clip does.</summary>
    static void Bring(float x)
    {
        PickUp(new Vector3(x, 0.5f, 0));
        // Walking to the leak stops within 1 of it.
        Assert.True(WalkTo(Leak, 1));
        Assert.True(Scenes.Tap("pickup"));
        Engine.Run(1);
        // PickInHand is sent after a second, as the drop clip's event would.
        Player.SendMessage("PickInHand");
        Engine.Run(0.5f);
    }

    [Fact]
    public void TheRightToolThenTheRightPipeAndTheSolvedBoardFixTheLeakOnce()
    {
        PlayErrand(LeakingPipe("CorrectTool", "CorrectPipe"), StartTasks()[1]);
        Bring(-3);
        // The right tool stops the leak, and the player is free again before the pipe is brought.
        Assert.False(GameObject.Find("Leakage"));
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Bring(3);
        Assert.True(GameObject.Find("Board"));
        // The pipe opens the board, which keeps the player busy.
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Solve();
        AdvancedOnce();
    }

    [Fact]
    public void AWrongToolIsRefusedAndTheBoardLeftAloneLosesWhenTimeRunsOut()
    {
        PlayErrand(LeakingPipe("Spanner", "CorrectTool", "CorrectPipe"));
        Bring(-3);
        // The spanner is refused with this dialog line, and the leak stays.
        Assert.Equal("Wrong tool...  Bring the right one.. ", Dialog);
        Assert.True(GameObject.Find("Leakage"));
        Bring(3);
        Assert.False(GameObject.Find("Leakage"));
        Bring(-6);
        // After 58 seconds with the board untouched, the level has not failed yet.
        Engine.Run(58);
        Assert.Equal(0, LevelEnds("failed"));
        Engine.Run(8);
        // By 66 seconds it has failed exactly once, with no completion.
        Assert.Equal(1, LevelEnds("failed"));
        Assert.Equal(0, LevelEnds("complete"));
        // After the failure, the leak shows again.
        Assert.True(GameObject.Find("Leakage"));
    }
}
