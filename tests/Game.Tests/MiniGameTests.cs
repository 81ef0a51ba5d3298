/*
 * Builds task prefabs in code for several mini-games and plays each one as the only task of a
 * gameplay scene. The tests then drive each game with taps, axes, buttons and mouse positions
 * while the engine runs for set numbers of seconds. PlayGame registers and loads the scenes and
 * returns the player, and Result waits for the level's log line and fails on any engine error.
 * Builders set fields on the prefab, but button listeners are added only after spawning, on the
 * copy found by Spawned. Most Run and RunUntil durations must outlast the waits the controllers
 * take before the asserted state appears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>Mini-games: musical chairs, feeding the baby, homework, the police puzzle, parking, RC race.</summary>
public class MiniGameTests : World
{
    /// <summary>The gameplay scene whose one task is this prefab; the player prefabs get the arrow mesh and the
    /// menu bar its panel, as the Inspector sets them.</summary>
    static GameObject PlayGame(GameObject prefab)
    {
        // Every prefab built here gets a CamPosition1 child and an empty LevelTargets before it is
        // spawned, so no builder has to add them itself.
        Scenes.Child(prefab, "CamPosition1");
        prefab.AddComponent<LevelTargets>().targets = new Transform[0];
        // MainMenu is registered as an empty builder, so loading it creates nothing.
        Engine.RegisterScene("MainMenu", () => { });
        // This builder runs each time Gameplay loads. It lays out the scene with the prefab as its
        // single task, then creates the children and links that the Inspector would have set.
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(new[] { new QuestSystem.Task { TaskPrefab = prefab, TaskText = "Play.", CamPosition = new List<Transform>() } });
            Scenes.Child(GameObject.FindWithTag("MenuBar"), "Panel");
            // The pause object is tagged here; the police test later checks that no "Pause" object
            // can be found once the phone has been used.
            Scenes.Child(GameObject.Find("GamePlayUI"), "Pause").tag = "PauseButton";
            // Each player's PlayerController gets its own Arrow child as arrowMesh.
            foreach (GameObject p in Object.FindObjectOfType<References>().players)
                p.GetComponent<PlayerController>().arrowMesh = Scenes.Child(p, "Arrow");
        });
        // Loading Gameplay after Boot is what runs the builder above.
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        GameObject player = null;
        // The predicate assigns player, so the player found on the step that succeeds is the one
        // returned. The wait gives up after 1 second, and the half second after it lets the
        // spawned task run before the test acts.
        RunUntil(() => (player = Player) != null, 1);
        Engine.Run(0.5f);
        return player;
    }

    /// <summary>Runs until the level's result shows: true for complete, false for failed.</summary>
    static bool Result(float seconds)
    {
        // Any line starting with "Level 29 " ends the wait, so both a win and a loss stop it.
        // Engine errors then fail the test, with all their messages joined by newlines.
        Assert.True(RunUntil(() => Engine.Log.Exists(l => l.StartsWith("Level 29 ")), seconds));
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        // Engine.Log is searched with exact matching, so only the whole line "Level 29 complete"
        // counts as a win.
        return Engine.Log.Contains("Level 29 complete");
    }

    /// <summary>A UI button on the prefab; its onClick is set on the spawned copy, as the Inspector links it.</summary>
    static GameObject UiButton(GameObject parent, string name)
    {
        GameObject button = Scenes.Child(parent, name);
        // The Image gives the Button a graphic to click.
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        return button;
    }

    /// <summary>
    /// The tests use this to get the spawned copy, whose fields and methods are live, instead of
    /// the component the builder put on the prefab.
    /// </summary>
    static T Spawned<T>() where T : Component { return Object.FindObjectOfType<T>(); }

    /// <summary>
    /// Builds name → Body → Chair and Head. The Animator goes on the named object, which is Body's
    /// parent, so callers can reach it later through the returned transform.
    /// </summary>
    static Animator Character(GameObject parent, string name)
    {
        GameObject body = Scenes.Child(Scenes.Child(parent, name), "Body");
        Scenes.Child(body, "Chair");
        Scenes.Child(body, "Head");
        return body.transform.parent.gameObject.AddComponent<Animator>();
    }

    static GameObject MusicalChairs()
    {
        GameObject prefab = Engine.Prefab("MusicalChairs");
        var game = prefab.AddComponent<MusicalChairController>();
        prefab.AddComponent<Timer>();
        // The Circle turns at 30 degrees per second about y and carries both characters as its
        // children.
        game.movingCharacters = Scenes.Child(prefab, "Circle").AddComponent<AutoMoveAndRotate>();
        game.movingCharacters.rotateDegreesPerSecond = new Vector3(0, 30, 0);
        game.babySitter = Character(game.movingCharacters.gameObject, "BabySitter").transform;
        game.kidGirl = Character(game.movingCharacters.gameObject, "KidGirl").transform;
        // The kid sits one unit out from the centre of the circle.
        game.kidGirl.localPosition = new Vector3(1, 0, 0);
        GameObject ui = Scenes.Child(prefab, "UI");
        game.canvasGroup = ui.AddComponent<CanvasGroup>();
        game.sitBtn = UiButton(ui, "Sit");
        // The Sit button starts hidden; the tests wait for the controller to show it before
        // tapping.
        game.sitBtn.SetActive(false);
        game.scoreText = Scenes.Child(ui, "Score").AddComponent<Text>();
        // The Back button is never linked to a field here; the back test finds it by name after
        // spawning.
        UiButton(ui, "Back");
        game.musicalChairCam = Scenes.Child(prefab, "MusicalChairCam");
        return prefab;
    }

    /// <summary>
    /// Three sits win and two lose, and both cases are only judged when the time runs out.
    /// </summary>
    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void MusicalChairsIsWonWithThreeSitsWhenTheTimeRunsOut(int sits, bool won)
    {
        GameObject player = PlayGame(MusicalChairs());
        var game = Spawned<MusicalChairController>();
        // The listener is added on the spawned copy, so the tap calls that copy's Sit.
        game.sitBtn.GetComponent<Button>().onClick.AddListener(game.Sit);
        // The player stays hidden while the mini-game runs and is shown again after the result.
        Assert.False(player.activeSelf);
        for (int i = 0; i < sits; i++)
        {
            // Tapping serves as the predicate, so the test keeps trying until Sit can be tapped,
            // for up to 20 seconds per round.
            Assert.True(RunUntil(() => Scenes.Tap("Sit"), 20));
            // The score uses two digits: after the first sit it reads "Score: 01".
            Assert.Equal(string.Format("Score: {0:00}", i + 1), game.scoreText.text);
            // After each sit, the babysitter's Body sits half a unit forward in local z.
            Assert.Equal(new Vector3(0, 0, 0.5f), game.babySitter.GetChild(0).localPosition);
        }
        // Result waits up to 70 seconds, long enough for the mini-game's timer to run out.
        Assert.Equal(won, Result(70));
        Assert.True(player.activeSelf);
        // When the game ends, the main camera taken from References is enabled again.
        Assert.True(Object.FindObjectOfType<References>().mainCam.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void MusicalChairsBackButtonLosesAndALateSitIsMissedByTheKid()
    {
        GameObject player = PlayGame(MusicalChairs());
        var game = Spawned<MusicalChairController>();
        game.sitBtn.GetComponent<Button>().onClick.AddListener(game.Sit);
        GameObject.Find("Back").GetComponent<Button>().onClick.AddListener(game.OnBackBtnClick);
        // Waits for the Sit button to appear, then lets 1.1 seconds pass so the tap comes too
        // late.
        Assert.True(RunUntil(() => game.sitBtn.activeSelf, 20));
        Engine.Run(1.1f);
        Assert.False(Scenes.Tap("Sit"));
        // By then the kid's Animator already has its Sit parameter set to true.
        Assert.Equal(true, Engine.AnimatorParameter(game.kidGirl.GetComponent<Animator>(), "Sit"));
        Assert.True(Scenes.Tap("Back"));
        // Back ends the level as failed within 6 seconds.
        Assert.False(Result(6));
        // Fifteen seconds later the circle has stopped turning and the player is back.
        Engine.Run(15);
        Assert.False(game.movingCharacters.enabled);
        Assert.True(player.activeSelf);
    }

    /// <summary>
    /// Builds the feeding prefab, plays it, and wires Feed and Back to the spawned controller. game
    /// is reassigned because the first reference points at the prefab's component.
    /// </summary>
    static FeedBabyController FeedBaby()
    {
        GameObject prefab = Engine.Prefab("FeedBaby");
        var game = prefab.AddComponent<FeedBabyController>();
        prefab.AddComponent<Timer>();
        game.babyAnime = Scenes.Child(prefab, "Baby").AddComponent<Animator>();
        game.feedingHand = Scenes.Child(prefab, "Hand").transform;
        game.feedingCam = Scenes.Child(prefab, "FeedingCam");
        GameObject ui = Scenes.Child(prefab, "UI");
        game.canvasGroup = ui.AddComponent<CanvasGroup>();
        game.scoreText = Scenes.Child(ui, "Score").AddComponent<Text>();
        UiButton(ui, "Feed");
        UiButton(ui, "Back");
        PlayGame(prefab);
        game = Spawned<FeedBabyController>();
        GameObject.Find("Feed").GetComponent<Button>().onClick.AddListener(game.FeedBaby);
        GameObject.Find("Back").GetComponent<Button>().onClick.AddListener(game.OnBackBtnClick);
        return game;
    }

    static bool HandAt(FeedBabyController game, float from, float to)
    {
        // Both bounds are inclusive, and the wait gives up after 12 seconds.
        return RunUntil(() => game.feedingHand.localPosition.x >= from && game.feedingHand.localPosition.x <= to, 12);
    }

    [Fact]
    public void FeedingTheBabyThreeTimesInTheBandWinsWhenTheTimeRunsOut()
    {
        FeedBabyController game = FeedBaby();
        for (int i = 1; i <= 3; i++)
        {
            // A tap while the hand's local x is between 0 and 0.04 counts as a feed. After 3.6
            // seconds the score shows the feed count, for example "Score: 02" on the second round.
            Assert.True(HandAt(game, 0, 0.04f));
            Assert.True(Scenes.Tap("Feed"));
            Engine.Run(3.6f);
            Assert.Equal(string.Format("Score: {0:00}", i), game.scoreText.text);
        }
        Assert.True(Result(50));
        Assert.False(game.feedingCam.activeSelf);
    }

    [Fact]
    public void AMissMakesTheBabyCryAndTheBackButtonLoses()
    {
        FeedBabyController game = FeedBaby();
        // A tap while the hand is between 0.1 and 0.15 misses.
        Assert.True(HandAt(game, 0.1f, 0.15f));
        Assert.True(Scenes.Tap("Feed"));
        Engine.Run(0.2f);
        // The miss plays the BABYCRYING clip on the SoundManager's source within 0.2 seconds.
        Assert.Equal("BABYCRYING", SingeltonBase<SoundManager>.Instance.soundSource.clip.name);
        Engine.Run(1.5f);
        // A null text counts as empty, so the check passes only if no score was ever shown.
        Assert.Equal("", game.scoreText.text ?? "");
        Assert.True(Scenes.Tap("Back"));
        Assert.False(Result(6));
    }

    /// <summary>A task prefab with a use item three steps ahead of the player.</summary>
    static GameObject UseItem(string name, out GameObject item)
    {
        // The item is a trigger at world z 3, tagged UseItem, placed as a child of the task
        // prefab.
        GameObject prefab = Engine.Prefab(name + "Task");
        item = Scenes.Child(prefab, name);
        item.tag = "UseItem";
        item.transform.position = new Vector3(0, 0.5f, 3);
        item.AddComponent<BoxCollider>().isTrigger = true;
        return prefab;
    }

    /// <summary>Walks forward until the Use button shows, then taps it.</summary>
    static void WalkAndUse()
    {
        // Walks forward until the "use" object exists, then stops walking before the tap.
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => GameObject.Find("use") != null, 10));
        Engine.SetAxis("Vertical", 0);
        Assert.True(Scenes.Tap("use"));
        // A tenth of a second lets the tap's effects land before the caller checks them.
        Engine.Run(0.1f);
    }

    /// <summary>
    /// The first child of the tutorial Dialog is the visible box; the tests check that it is
    /// inactive to know the dialog has closed.
    /// </summary>
    static GameObject DialogBox { get { return Object.FindObjectOfType<TutorialManager>().Dialog.transform.GetChild(0).gameObject; } }

    [Fact]
    public void UsingTheHomeworkOpensTheOutdoorGame()
    {
        GameObject item;
        // The prefab is registered under the path the homework item loads. The test then looks for
        // the "(Clone)" it spawns.
        Engine.RegisterPrefab("VDAD2/outdoor_game", Engine.Prefab("outdoor_game"));
        PlayGame(UseItem("homework", out item));
        WalkAndUse();
        Assert.Equal("HEY DAD! PLEASE HELP ME IN MY HOMEWORK", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
        // After 2.1 seconds the dialog has closed, the gameplay UI is gone and the outdoor game is
        // in the scene.
        Engine.Run(2.1f);
        Assert.False(DialogBox.activeSelf);
        Assert.Null(GameObject.Find("GamePlayUI"));
        Assert.NotNull(GameObject.Find("outdoor_game(Clone)"));
    }

    [Fact]
    public void TheSolarSystemHomeworkIsDoneWhenAllFivePlanetsAreOnTheirOutlines()
    {
        GameObject item;
        GameObject prefab = UseItem("Kid", out item);
        // The Kid item gets SolarSystemTask, whose Glow is a child of the item.
        item.AddComponent<SolarSystemTask>().Glow = Scenes.Child(item, "Glow");
        GameObject games = Engine.Prefab("SolarSystem");
        var game = games.AddComponent<SolarSystem>();
        game.HandIndication = Scenes.Child(games, "Hand");
        string[] names = { "venus", "mars", "jupiter", "saturn", "neptune" };
        for (int i = 0; i < 5; i++)
        {
            GameObject planet = Scenes.Child(games, names[i]);
            // Planet i starts at x = 100·i, y = 100, and its outline is 300 units above it at y =
            // 400. The outline's Image stays disabled until the planet is placed on it.
            planet.transform.position = new Vector3(100 * i, 100, 0);
            GameObject target = Scenes.Child(games, names[i] + "Target");
            target.transform.position = new Vector3(100 * i, 400, 0);
            target.AddComponent<Image>().enabled = false;
            // Scenes.Set receives the field name together with the object, and the names follow
            // the planets, such as "venus" and "venusTarget".
            Scenes.Set(game, names[i], planet);
            Scenes.Set(game, names[i] + "Target", target);
        }
        Engine.RegisterPrefab("Games/SolarSystem", games);
        PlayGame(prefab);
        WalkAndUse();
        Assert.Equal("Please help me with my science homework. ", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
        // The game is fetched only after the 7.1-second wait, once the dialog has closed.
        Engine.Run(7.1f);
        game = Spawned<SolarSystem>();
        Assert.False(DialogBox.activeSelf);

        game.PlanetSelected("Venus");
        // The point (300, 380) lies next to the fourth outline at (300, 400), not Venus's outline
        // at (0, 400). Dropping Venus there sends it back to its start at (0, 100, 0).
        Engine.SetMousePosition(new Vector3(300, 380, 0));
        Engine.Run(0.1f);
        game.PlanetDeselected();
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 100, 0), GameObject.Find("venus").transform.position);
        string[] labels = { "Venus", "Mars", "Jupiter", "Saturn", "Naptune" };
        for (int i = 0; i < 5; i++)
        {
            // The labels passed to PlanetSelected differ from the object names in case and
            // spelling, and they are kept exactly as the game expects.
            game.PlanetSelected(labels[i]);
            // Each drop is 20 units right of and 20 below its own outline. There the planet can no
            // longer be found, and the outline's Image turns on.
            Engine.SetMousePosition(new Vector3(100 * i + 20, 380, 0));
            Engine.Run(0.1f);
            game.PlanetDeselected();
            Engine.Run(0.1f);
            Assert.Null(GameObject.Find(names[i]));
            Assert.True(GameObject.Find(names[i] + "Target").GetComponent<Image>().enabled);
        }
        // About 1.6 seconds after the fifth planet the thank-you line shows, and the level
        // completes within 12 seconds.
        Engine.Run(1.6f);
        Assert.Equal("Thankyou so much.", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
        Assert.True(Result(12));
        Assert.False(DialogBox.activeSelf);
    }

    [Fact]
    public void ThePoliceCallEndsWhenThePuzzleIsSolvedAndItsDialogCloses()
    {
        GameObject item;
        GameObject prefab = UseItem("Phone", out item);
        // The phone item carries PuzzleGameTask; the "Games/PuzzleGame" prefab it opens holds a
        // single Solved button.
        item.AddComponent<PuzzleGameTask>();
        GameObject puzzle = Engine.Prefab("PuzzleGame");
        UiButton(puzzle, "Solved");
        Engine.RegisterPrefab("Games/PuzzleGame", puzzle);
        PlayGame(prefab);
        WalkAndUse();
        // A missing object converts to false, so this asserts that no "Pause" object exists once
        // the call starts.
        Assert.False(GameObject.Find("Pause"));
        // The call's dialog moves on over time: 4 seconds bring the caller's reply, and 3.1 more
        // close the box.
        Engine.Run(4);
        Assert.Equal("Yes, that's me. Can I know whom I'm talking to?", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
        Engine.Run(3.1f);
        Assert.False(DialogBox.activeSelf);
        // Solved is wired to EndGame on the spawned task, and the closing line appears 4 seconds
        // after the tap.
        GameObject.Find("Solved").GetComponent<Button>().onClick.AddListener(Spawned<PuzzleGameTask>().EndGame);
        Assert.True(Scenes.Tap("Solved"));
        Engine.Run(4);
        Assert.Equal("I wanted to talk to you regarding the robbery you reported. ", Object.FindObjectOfType<TutorialManager>().Dialog_Text.text);
        Assert.True(Result(12));
        Assert.False(DialogBox.activeSelf);
    }

    static GameObject Trigger(GameObject parent, string name, Vector3 at)
    {
        // The trigger's position is set in world space, wherever its parent is.
        GameObject point = Scenes.Child(parent, name);
        point.transform.position = at;
        point.AddComponent<BoxCollider>().isTrigger = true;
        return point;
    }

    [Theory]
    [InlineData(0, "difficult")]
    [InlineData(1, "easy")]
    public void TheParkingPuzzleFreesTheCarAndDrivingOutCompletesTheTask(int restarts, string layout)
    {
        GameObject prefab = Engine.Prefab("Parking");
        var parking = prefab.AddComponent<Level16_Parking>();
        // Both boards are built the same way. Each has a Done particle system stored in the field
        // named after its layout, a draggable PlayerCar, and an Exit trigger 60 units up.
        foreach (string field in new[] { "difficult", "easy" })
        {
            GameObject board = Scenes.Child(prefab, field + "Puzzle");
            Scenes.Set(parking, field + "Puzzle", board);
            Scenes.Set(parking, field, Scenes.Child(board, "Done").AddComponent<ParticleSystem>());
            GameObject playerCar = Scenes.Child(board, "PlayerCar");
            playerCar.AddComponent<Rigidbody2D>();
            playerCar.AddComponent<BoxCollider2D>();
            playerCar.AddComponent<MoveCarPuzzle_Level16>();
            GameObject exit = Scenes.Child(board, "Exit");
            exit.transform.localPosition = new Vector3(0, 60, 0);
            exit.AddComponent<BoxCollider2D>().isTrigger = true;
            exit.AddComponent<CarReachedPuzzle_Level16>();
        }
        parking.DiffSwipeTutHorizontal = Scenes.Child(prefab, "DH");
        parking.DiffSwipeTutVertical = Scenes.Child(prefab, "DV");
        parking.EasySwipeTutHorizontal = Scenes.Child(prefab, "EH");
        parking.EasySwipeTutVertical = Scenes.Child(prefab, "EV");
        // Reaching Cube, three units ahead, opens the puzzle. ParkingEnd at x 10 is where the
        // driven car must arrive.
        Trigger(prefab, "Cube", new Vector3(0, 0.5f, 3)).AddComponent<EndPointReached_Level8>();
        Trigger(prefab, "ParkingEnd", new Vector3(10, 0.5f, 0)).AddComponent<EndPointReached_Level8>();
        PlayGame(prefab);
        // The restart count is set after the scene loads but before the player reaches Cube, which
        // is when the layout is picked.
        UserPrefs.restartedCarPuzzle = restarts;
        // player_car is a solid body without gravity on a separate Street object, so it stays put
        // at x 5 until it is given a velocity.
        GameObject driven = Trigger(new GameObject("Street"), "player_car", new Vector3(5, 0.5f, 0));
        driven.GetComponent<BoxCollider>().isTrigger = false;
        driven.AddComponent<Rigidbody>().useGravity = false;

        Engine.SetAxis("Vertical", 1);
        GameObject puzzle = null;
        Assert.True(RunUntil(() => (puzzle = GameObject.Find(layout + "Puzzle")) != null, 10));
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        string hint = layout == "easy" ? "E" : "D";
        // The vertical swipe hint for the chosen layout shows first.
        Assert.True(GameObject.Find(hint + "V"));
        var car = puzzle.GetComponentInChildren<MoveCarPuzzle_Level16>();
        for (int drag = 0; drag < 2; drag++)
        {
            // Each drag goes from (0,0) to (0,100). Pressing the mouse hides both hints.
            Engine.SetMousePosition(Vector3.zero);
            car.ImageMouseDown();
            Assert.False(GameObject.Find(hint + "V") || GameObject.Find(hint + "H"));
            Engine.SetMousePosition(new Vector3(0, 100, 0));
            car.ImageMouseDrag();
            // The first drag is released after 0.2 seconds, short of the Exit, and the horizontal
            // hint then appears. The second drag lasts 1 second and reaches the Exit.
            Engine.Run(drag == 0 ? 0.2f : 1);
            car.ImageMouseUp();
            Engine.Run(0.5f);
            Assert.Equal(drag == 1, car.isReached);
            Assert.Equal(drag == 0, GameObject.Find(hint + "H") != null);
        }
        // The car stops at the Exit's local y of 60, within one unit.
        Assert.InRange(car.transform.localPosition.y, 59, 61);
        Assert.True(puzzle.GetComponentInChildren<ParticleSystem>().isPlaying);
        // Six seconds after the win the board is gone and the player is free to move again.
        Engine.Run(6);
        Assert.Null(GameObject.Find(layout + "Puzzle"));
        Assert.False(Player.GetComponent<PlayerController>().isBusy);

        // At 5 units per second the car covers the 5 units from x 5 to ParkingEnd's trigger in
        // about a second, well within the 8-second wait.
        driven.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
        Assert.True(RunUntil(() => Engine.Log.Contains("Level 29 complete"), 8));
    }

    /// <summary>The RC car on the start place, facing the FallDown edge ten steps ahead; the lap line is
    /// on the circle it drives when steered right.</summary>
    static RcCarControll RcRace()
    {
        GameObject prefab = Engine.Prefab("RcRace");
        GameObject car = Scenes.Child(prefab, "RcCar");
        car.transform.position = new Vector3(0, 0.3f, 0);
        car.AddComponent<Rigidbody>().drag = 1;
        car.AddComponent<BoxCollider>().size = new Vector3(1, 0.5f, 2);
        var race = car.AddComponent<RcCarControll>();
        race.wheels = new WheelCollider[4];
        race.wheelMeshes = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            race.wheels[i] = Scenes.Child(car, "Wheel" + i).AddComponent<WheelCollider>();
            // i % 2 − 0.5 puts even wheels at x −0.5 and odd wheels at x 0.5, and i < 2 puts
            // wheels 0 and 1 in front at z 1. For example, wheel 3 sits at (0.5, −0.1, −1).
            race.wheels[i].transform.localPosition = new Vector3(i % 2 - 0.5f, -0.1f, i < 2 ? 1 : -1);
            race.wheelMeshes[i] = Scenes.Child(car, "Mesh" + i).transform;
        }
        race.camFollow = Scenes.Child(car, "CamFollow").transform;
        car.AddComponent<AudioSource>();
        var sound = car.AddComponent<RcSound>();
        // Engine pitch goes from 1 up to 2 as speed rises to 10.
        sound.maxSpeed = 10;
        sound.minPitch = 1;
        sound.maxPitch = 2;
        race.carContCanvas = Scenes.Child(prefab, "CarUI");
        race.cg = race.carContCanvas.AddComponent<CanvasGroup>();
        race.lapText = Scenes.Child(race.carContCanvas, "Lap").AddComponent<Text>();
        race.timerText = Scenes.Child(race.carContCanvas, "Timer").AddComponent<Text>();
        PlayGame(prefab);
        // The track is built after spawning, outside the prefab, so its positions are world
        // positions. FallDown is 10 units straight ahead, and the lap box, 3×2×3, sits at x 5.7.
        GameObject track = new GameObject("Track");
        Trigger(track, "FallDown", new Vector3(0, 0.5f, 10));
        Trigger(track, "LapTrack", new Vector3(5.7f, 0.5f, 0)).GetComponent<BoxCollider>().size = new Vector3(3, 2, 3);
        return Spawned<RcCarControll>();
    }

    [Fact]
    public void ThreeLapCrossingsInTimeWinTheRcRace()
    {
        RcCarControll race = RcRace();
        Assert.Same(race.camFollow, Object.FindObjectOfType<SmoothFollow>().target);
        // Holding Race and Right together drives the car in a circle.
        Engine.SetButton("Race", true);
        Engine.SetButton("Right", true);
        Engine.Run(3);
        // After 3 seconds the car is faster than 3 units per second, and its engine sound is on
        // and above 1.3 in pitch.
        Assert.True(race.GetComponent<Rigidbody>().velocity.magnitude > 3);
        Assert.False(race.GetComponent<AudioSource>().mute);
        Assert.True(race.GetComponent<AudioSource>().pitch > 1.3f);
        // (2.86, 0.3, 0) is halfway from the start to the lap line, so being within 3.5 of it
        // shows the car turned right rather than heading for FallDown.
        Assert.True(Vector3.Distance(race.transform.position, new Vector3(2.86f, 0.3f, 0)) < 3.5f);
        // The lap text reaches "Lap: 2/2" within 15 seconds, and the level completes after that.
        Assert.True(RunUntil(() => race.lapText.text == "Lap: 2/2", 15));
        Assert.True(Result(15));
        Assert.False(race.carContCanvas.activeSelf);
        Assert.StartsWith("Timer: 01:", race.timerText.text);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FallingOffOrRunningOutOfTimeLosesTheRcRaceOnce(bool timeOut)
    {
        RcCarControll race = RcRace();
        // Waiting 97 seconds without racing runs the timer down to "Timer: 00:00". Without the
        // wait the timer text is still empty, with null counted as empty.
        if (timeOut) Engine.Run(97);
        Assert.Equal(timeOut ? "Timer: 00:00" : "", race.timerText.text ?? "");
        Engine.SetButton("Race", true);
        // Holding only Race drives straight, and after 6 seconds the car is past z 9, at the
        // FallDown edge.
        Engine.Run(6);
        Assert.True(race.transform.position.z > 9);
        Assert.False(Result(6));
        // Only one level-result line is written, even when the time has already run out before the
        // fall.
        Assert.Single(Engine.Log.FindAll(l => l.StartsWith("Level 29 ")));
    }
}
