/*
 * Sets up the gameplay scene with Dad's car as a kinematic box beside the player's path. It adds
 * car UI buttons for forward/reverse, horn and exit, wired to CarDriveUI and MenuItemInteraction,
 * and a door trigger carrying DoorOpener and SitInsideCar with its handle, out, seat and Mom-out
 * points. GetIn is the shared step: walk until the UseCar button shows, tap it and wait out the
 * seating. Afterwards the player is parented to the car, the controller has control, and the main
 * camera is gone. The tests then drive to a school target, honk, reverse, try a blocked exit, and
 * take a following Mom along.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>Get in, drive and get out of the car: SitInsideCar, CUSTOMIK, CarDriveUI,
/// RCC_CarControllerV3, RcSound, DisableHornExitButton, TargetAchive.</summary>
public class CarTests : World
{
    /// <summary>
    /// Only local x is set, so each point lies across the car's width. The door at -1.5 puts Seat
    /// (1.1 further) at -0.4 from the car's centre, inside the 1.8-wide box, and Out (-0.3) at
    /// -1.8, outside it.
    /// </summary>
    static Transform Place(GameObject parent, string name, float x)
    {
        GameObject go = Scenes.Child(parent, name);
        go.transform.localPosition = new Vector3(x, 0, 0);
        return go.transform;
    }

    /// <summary>The gameplay scene with the car UI and Dad's parked car, whose door (the "UseCarEnter"
    /// trigger, with the door opener and SitInsideCar) is on the player's way ahead.</summary>
    internal static GameObject CarScene(params QuestSystem.Task[] tasks)
    {
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(tasks);
            var refs = Object.FindObjectOfType<References>();
            // The enter-car button is taken from the shared button list at its ButtonType index.
            refs.CarEnterButton = refs.buttons[(int)ButtonType.EnterInCar];
            refs.carCam = new GameObject("CarCam");
            refs.carCam.AddComponent<Camera>();
            refs.carCam.SetActive(false);
            refs.bottomObjectiveBar = Scenes.Child(refs.GamePlayUI, "BottomBar").AddComponent<CanvasGroup>();
            refs.CarUI = Scenes.Child(refs.GamePlayUI.transform.parent.gameObject, "CarUI");
            var carUI = refs.CarUI.AddComponent<CarDriveUI>();
            // FR's Text shows F or R for the drive direction, Horn goes through
            // MenuItemInteraction's "horn" press, and Exit calls ExitFromCar.
            carUI.text = PlayerSelectionTests.Button(refs.CarUI, "FR", () => carUI.ToggleDrive()).AddComponent<Text>();
            refs.hornBtn = PlayerSelectionTests.Button(refs.CarUI, "Horn", () => Object.FindObjectOfType<MenuItemInteraction>().OnButtonPress("horn"));
            refs.exitBtn = PlayerSelectionTests.Button(refs.CarUI, "Exit", carUI.ExitFromCar);
            refs.CarUI.SetActive(false);

            GameObject car = refs.dadCar;
            // With the door at local x -1.5, the trigger sits at world (0, 0.5, 3), straight ahead
            // of a player walking along z.
            car.transform.position = new Vector3(1.5f, 0.5f, 3);
            car.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1, 4);
            car.AddComponent<Rigidbody>().isKinematic = true;
            // The car is kinematic and has no control until the player is seated.
            car.AddComponent<RCC_CarControllerV3>().canControl = false;
            // The engine sound starts disabled; the driving test expects it enabled once the
            // player is seated.
            car.AddComponent<AudioSource>().enabled = false;
            var sound = car.AddComponent<RcSound>();
            sound.isRcc = true;
            sound.minSpeed = 1;
            // With pitch 1 to 2 over speed 1 to 60, the driving test expects pitch 2.00 after half
            // a second of throttle.
            sound.maxSpeed = 60;
            sound.minPitch = 1;
            sound.maxPitch = 2;
            sound.hitEffect = Engine.Prefab("HitEffect");
            // The DoorMesh Name matches the opener's targetName below, which ties the opener to
            // this door mesh.
            Scenes.Child(car, "DadCarDoor").AddComponent<DoorMesh>().Name = "DadCarDoor";
            GameObject door = Place(car, "Door", -1.5f).gameObject;
            door.tag = "UseCarEnter";
            var trigger = door.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            var opener = door.AddComponent<DoorOpener>();
            opener.TaskName = "SitInSideTheCar";
            opener.targetName = "DadCarDoor";
            opener.Type = DoorOpener.DoorOpenType.Rotate;
            opener.speed = 2;
            Scenes.Child(door, "Close");
            // The rotating opener works between Close and Open, and Open is turned -70 degrees
            // about y.
            Scenes.Child(door, "Open").transform.localEulerAngles = new Vector3(0, -70, 0);
            var seat = door.AddComponent<SitInsideCar>();
            seat.handle_pos = Place(door, "Handle", 0.3f);
            // One point 0.3 outside the door serves as the door-open spot, the exit spot and the
            // walk target.
            seat.DoorOpenPosition = seat.carOutPos = seat.targetPos = Place(door, "Out", -0.3f);
            seat.carInPos = Place(door, "Seat", 1.1f);
            // Mom's exit point is 1.5 outside the door, at world x -1.5.
            seat.followerTargetPosition = Place(door, "MomOut", -1.5f);
            seat.radious = 0.5f;
            seat.maxDistance = 2;
            seat.PlayerAnimatorStates = new string[0];
            seat.sitAnimator = new RuntimeAnimatorController();
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
        // The car is returned as found by name in the loaded scene.
        return GameObject.Find("DadCar");
    }

    /// <summary>Drive the kid to the school: the school target, the kid, and no horn or exit on the way.</summary>
    static QuestSystem.Task SchoolTask()
    {
        // The target stands at z 25, in line with the car, and is tagged School.
        QuestSystem.Task task = Scenes.Task("DriveToSchool", "Drive the kid to school.", new Vector3(1.5f, 0.5f, 25), typeof(TargetAchive));
        task.TaskPrefab.transform.Find("Target").tag = "School";
        GameObject kid = Scenes.Child(task.TaskPrefab, "Kid");
        kid.tag = "KidToSchool";
        kid.AddComponent<Animator>();
        // The kid's auto-move starts off; the driving test expects it on once the player is out at
        // school.
        kid.AddComponent<AutoMoveAndRotate>().enabled = false;
        // While this task runs, the Horn and Exit buttons must not be showing, as the driving test
        // asserts.
        task.TaskPrefab.AddComponent<DisableHornExitButton>();
        return task;
    }

    /// <summary>Walks to the car door until the UseCar button shows, taps it, and waits while the
    /// door opens and the player moves into the seat.</summary>
    internal static void GetIn(GameObject car)
    {
        Engine.SetAxis("Vertical", 1);
        // RunUntil gives up after 5 seconds if the UseCar button never shows.
        Assert.True(RunUntil(() => GameObject.Find("UseCar") != null, 5));
        Engine.SetAxis("Vertical", 0);
        Assert.True(Scenes.Tap("UseCar"));
        // 2.5 seconds covers the door opening and the move into the seat.
        Engine.Run(2.5f);
        Assert.Same(car.transform, Player.transform.parent);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.NotNull(GameObject.Find("CarUI"));
        // GameObject.Find skips inactive objects, so a null here means the main camera was
        // switched off.
        Assert.Null(GameObject.Find("Main Camera"));
    }

    /// <summary>
    /// The player has a parent only while sitting in a car.
    /// </summary>
    static bool Seated { get { return Player.transform.parent != null; } }

    [Fact]
    public void ThePlayerGetsInDrivesToTheSchoolAndGetsOutThere()
    {
        GameObject car = CarScene(SchoolTask(), StartTasks()[1]);
        // A copy placed 10 to the right shows that only the door the player walked into seats
        // them.
        Object.Instantiate(car).transform.position += Vector3.right * 10; // a second car, aside
        GetIn(car);
        Assert.Null(GameObject.Find("Exit"));
        Assert.Null(GameObject.Find("Horn"));
        Engine.Run(1);
        var engine = car.GetComponent<AudioSource>();
        // Once seated, the engine sound is on but muted until throttle is applied.
        Assert.True(engine.enabled && engine.mute);
        Engine.SetButton("Vertical", true);
        Engine.Run(0.5f);
        Assert.False(engine.mute);
        Assert.Equal(2f, engine.pitch, 2);
        // The school target ends the drive by itself: the player gets out without the Exit button.
        Assert.True(RunUntil(() => !Seated, 10));
        // The car stops between z 21 and 24, short of the target at z 25.
        Assert.InRange(car.transform.position.z, 21, 24);
        Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);
        // Getting out also releases the held Vertical button.
        Assert.False(Input.GetButton("Vertical"));
        Assert.True(Player.GetComponent<PlayerController>().enabled);
        Assert.NotNull(GameObject.Find("Main Camera"));
        Engine.Run(2);
        Assert.True(GameObject.FindWithTag("KidToSchool").GetComponent<AutoMoveAndRotate>().enabled);
        Engine.Run(4);
        Assert.StartsWith("GoToTennisCourt", Object.FindObjectOfType<QuestSystem>().currentTask.name);
        // The quest moves on to the tennis court task without the mission being counted as
        // complete.
        Assert.False(Object.FindObjectOfType<QuestSystem>().isMissionCompleted);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheCarUIHonksReversesAndLetsThePlayerOutOnlyWhereTheSideIsFree()
    {
        GameObject car = CarScene(StartTasks()), first = car;
        // A second car takes the first one's place: its door seats the player in it, not in the first.
        car = Object.Instantiate(first);
        first.transform.position += Vector3.right * 10;
        GetIn(car);
        Assert.True(Scenes.Tap("Horn"));
        // The horn plays through SoundManager's shared source, whose clip is then CARHORN.
        Assert.Equal("CARHORN", SingeltonBase<SoundManager>.Instance.soundSource.clip.name);
        Assert.True(Scenes.Tap("FR"));
        Assert.Equal("R", GameObject.Find("FR").GetComponent<Text>().text);
        Engine.SetButton("Vertical", true);
        Engine.Run(0.5f);
        Engine.SetButton("Vertical", false);
        // In reverse, half a second of throttle takes the car from z 3 back past 0.
        Assert.True(car.transform.position.z < 0);
        Assert.True(Scenes.Tap("FR"));
        Assert.Equal("F", GameObject.Find("FR").GetComponent<Text>().text);

        var bike = new GameObject("Bike") { layer = 4 };
        // A collider on layer 4, half a unit beside the Out point, blocks the exit side.
        bike.transform.position = car.transform.Find("Door/Out").position + Vector3.right * 0.5f;
        bike.AddComponent<BoxCollider>();
        Assert.True(Scenes.Tap("Exit"));
        Engine.Run(3);
        // With the side blocked, Exit leaves the player seated even after three seconds.
        Assert.True(Seated);
        Object.Destroy(bike);
        // Unity destroys objects at the end of the frame, so one step clears the blocker before
        // the second exit.
        Engine.Step();
        Assert.True(Scenes.Tap("Exit"));
        Engine.Run(3);
        Assert.False(Seated);
        Vector3 parked = car.transform.position;
        Engine.SetButton("Vertical", true);
        Engine.Run(0.5f);
        // Once the player is out, throttle no longer moves the parked car.
        Assert.Equal(parked, car.transform.position);
        Assert.StartsWith("GoToLake", Object.FindObjectOfType<QuestSystem>().currentTask.name);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Mom, following, is hidden while the player drives and gets out beside the car
    /// (TennisGameStart, reached from the seat and exit of SitInsideCar).</summary>
    [Fact]
    public void AFollowingMomRidesAlongAndGetsOutBesideTheCar()
    {
        GameObject car = CarScene(StartTasks());
        GameObject mom = new GameObject("Mom");
        mom.AddComponent<Animator>();
        mom.AddComponent<UnityEngine.AI.NavMeshAgent>().speed = 3;
        // Mom starts behind and to the left of the player.
        mom.transform.position = new Vector3(-3, 0, -2);
        new GameObject("TennisGameStart").AddComponent<TennisGameStart>().MomObject = mom;
        var follow = mom.AddComponent<MomFollow>();
        // One step runs before the follow target is set on the player.
        Engine.Step();
        follow.Target = Scenes.Child(Player, "GirlFollowPoint").transform;
        follow.isEnableFollow = true;
        GetIn(car);
        // Mom is hidden while the player sits in the car.
        Assert.False(mom.activeSelf);
        Engine.SetButton("Vertical", true);
        Engine.Run(1);
        Engine.SetButton("Vertical", false);
        Assert.True(Scenes.Tap("Exit"));
        Assert.True(RunUntil(() => !Seated, 4));
        Assert.True(mom.activeSelf);
        // After the exit, Mom is back within 0.5 of the MomOut point beside the car.
        Assert.True(Vector3.Distance(car.transform.Find("Door/MomOut").position, mom.transform.position) < 0.5f);
        Assert.Empty(Engine.Errors);
    }
}
