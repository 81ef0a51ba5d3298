using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Home tasks: baby care, lunch, laundry, TV, cleaning, painting.</summary>
public class HomeTasksTests : World
{
    /// <summary>A task prefab whose target is at z; the job's objects are added to it.</summary>
    static QuestSystem.Task HomeTask(string name, float z)
    {
        GameObject prefab = Engine.Prefab(name);
        Scenes.Child(prefab, "Target").transform.position = new Vector3(0, 0, z);
        Scenes.Child(prefab, "CamPosition1").transform.position = new Vector3(0, 5, z - 5);
        prefab.AddComponent<LevelTargets>().targets = new[] { prefab.transform.Find("Target") };
        return new QuestSystem.Task { TaskPrefab = prefab, TaskText = name, CamPosition = new System.Collections.Generic.List<Transform>() };
    }

    /// <summary>A trigger at z under the parent, with the given tag and the job's component.</summary>
    static T Place<T>(GameObject parent, string name, string tag, float z) where T : Component
    {
        GameObject go = Scenes.Child(parent, name);
        go.tag = tag;
        go.transform.position = new Vector3(0, 0.5f, z);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    /// <summary>Walks forward until the on-screen button shows, stops and taps it.</summary>
    static bool WalkAndTap(string button, float axis = 1)
    {
        Engine.SetAxis("Vertical", axis);
        bool shown = RunUntil(() => GameObject.Find(button) != null, 15);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(0.2f);
        return shown && Scenes.Tap(button);
    }

    /// <summary>The gameplay scene, with the hand the Inspector sets on the player and what a test adds.</summary>
    static void PlayHome(QuestSystem.Task[] tasks, System.Action<References> scene = null)
    {
        Scenes.RegisterGameplay(tasks);
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(tasks);
            References refs = Object.FindObjectOfType<References>();
            refs.players[0].GetComponent<HandPosition>().RightHand = Scenes.Child(refs.players[0], "RightHand").transform;
            scene?.Invoke(refs);
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }

    static void PlayHome(params QuestSystem.Task[] tasks) { PlayHome(tasks, null); }

    /// <summary>Walks to the item, presses Pickup and sends the pick clip's events.</summary>
    static void PickUp()
    {
        Assert.True(WalkAndTap("pickup"));
        Engine.Run(0.5f);
        Player.SendMessage("SetPicked");
        Engine.Run(0.5f);
        Player.SendMessage("PickInHand");
    }

    /// <summary>Walks to the drop place, presses Pickup and sends the drop clip's event.</summary>
    static void DropAtPlace(float axis = 1)
    {
        Assert.True(WalkAndTap("pickup", axis));
        Engine.Run(1);
        Player.SendMessage("PickInHand");
    }

    /// <summary>A laundry task: the machine at z=3 (Use, with the job's component), its drop place,
    /// and the clothes at z=7 to carry into it.</summary>
    static QuestSystem.Task Laundry<T>() where T : Component
    {
        QuestSystem.Task task = HomeTask("Laundry", 3);
        Place<T>(task.TaskPrefab, "Machine", "UseItem", 3).gameObject.AddComponent<AudioSource>();
        GameObject door = Place<Transform>(task.TaskPrefab, "MachineDoor", "dropPlace", 3).gameObject;
        DropTask clothes = Place<DropTask>(task.TaskPrefab, "Cloths", "PickupItem", 7);
        clothes.DropPosition = door.transform;
        clothes.dropaschild = true;
        return task;
    }

    static QuestSystem Quest { get { return Object.FindObjectOfType<QuestSystem>(); } }

    static string DialogText { get { return Object.FindObjectOfType<TutorialManager>().Dialog_Text.text; } }

    /// <summary>Use on the sofa with the TV off only reminds to switch it on; Use on the TV
    /// switches it on, and then Use on the sofa sits down to watch.</summary>
    [Fact]
    public void WatchingTvNeedsTheTvSwitchedOn()
    {
        QuestSystem.Task task = HomeTask("WatchTv", 3);
        WatchTask sofa = Place<WatchTask>(task.TaskPrefab, "Sofa", "UseItem", 3);
        sofa.finalposition = Scenes.Child(sofa.gameObject, "Seat").transform;
        sofa.finalposition.localPosition = new Vector3(0, 0, -1);
        TvTask tv = Place<TvTask>(task.TaskPrefab, "TV", "UseItem", 6);
        tv.gameObject.AddComponent<AudioSource>();
        tv.TvImage = Scenes.Child(tv.gameObject, "Screen");
        tv.TvImage.SetActive(false);
        Play(task, StartTasks()[1]);
        Assert.True(WalkAndTap("use"));
        Assert.Equal("Switch on Tv", DialogText);
        Assert.True(WalkAndTap("use"));
        Assert.True(GameObject.Find("Screen") != null);
        Assert.True(WalkAndTap("use", -1));
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 0.5f, 2), Player.transform.position);
        Assert.Equal("sit", Engine.AnimatorState(Player.GetComponent<Animator>()));
        AssertMovedOnOnce(15);
    }

    /// <summary>A TV playing when the task starts is switched off with Use.</summary>
    [Fact]
    public void SwitchingOffThePlayingTvCompletesTheTask()
    {
        QuestSystem.Task task = HomeTask("TvOff", 3);
        TVTurnOn tv = Place<TVTurnOn>(task.TaskPrefab, "TV", "UseItem", 3);
        tv.screen = Scenes.Child(tv.gameObject, "Screen");
        tv.screen.SetActive(false);
        Play(task, StartTasks()[1]);
        Assert.True(GameObject.Find("Screen") != null);
        Assert.True(WalkAndTap("use"));
        Assert.Null(GameObject.Find("Screen"));
        AssertMovedOnOnce(15);
    }

    /// <summary>Use on the machine without clothes only asks for them; the clothes carried into
    /// it and Use start the wash, which completes the task.</summary>
    [Fact]
    public void WashingTheClothesCompletesTheTaskOnce()
    {
        PlayHome(Laundry<WashTask>(), StartTasks()[1]);
        Assert.True(WalkAndTap("use"));
        Assert.Equal("place Cloths in side Machine", DialogText);
        PickUp();
        DropAtPlace(-1);
        Assert.True(Scenes.Tap("use"));
        Engine.Step();
        Assert.Equal("cooking", Engine.AnimatorState(Player.GetComponent<Animator>()));
        AssertMovedOnOnce(15);
    }

    /// <summary>Taps an object on the screen with the mouse, then waits the given time.</summary>
    static void Click(string name, float wait)
    {
        Engine.SetMousePosition(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
        Engine.SetMouseButton(0, true);
        Engine.Step();
        Engine.SetMouseButton(0, false);
        Engine.Run(wait);
    }

    static readonly string[] Bottles = { "WaterBottle", "VinegarBottle", "DetergentBottle" };

    /// <summary>With the clothes in the machine, a bottle that does not match the stain is
    /// refused, the matching one is poured, and Use starts the wash.</summary>
    [Fact]
    public void TheBottleMatchingTheStainWashesItAndAWrongOneIsRefused()
    {
        QuestSystem.Task task = Laundry<StainTask>();
        StainTask machine = task.TaskPrefab.transform.Find("Machine").GetComponent<StainTask>();
        machine.tag = "Untagged";
        var found = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            found[i] = Place<Animator>(task.TaskPrefab, Bottles[i], "Untagged", -3).gameObject;
            found[i].transform.position = new Vector3(2.5f + 0.5f * i, 2.5f, -3);
            found[i].GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
            found[i].GetComponent<BoxCollider>().enabled = false;
        }
        machine.aa = found[0];
        machine.bb = found[1];
        machine.cc = found[2];
        machine.finalposition = Scenes.Child(task.TaskPrefab, "MomSpot").transform;
        machine.finalposition.position = new Vector3(0, 0, -3);
        machine.bottleCam = Scenes.Child(task.TaskPrefab, "BottleCam");
        machine.bottleCam.transform.position = new Vector3(3, 1, -3);
        machine.touch = machine.gameObject.AddComponent<TouchListener>();
        machine.touch.machine = machine.gameObject;
        PlayHome(task, StartTasks()[1]);
        PickUp();
        DropAtPlace(-1);
        Assert.Equal(new Vector3(0, 0, -3), Player.transform.position);
        Engine.Run(2);
        int stain = Object.FindObjectOfType<StainTask>().stainType;
        Click(Bottles[stain % 3], 5.5f);
        Assert.Equal("Wrong material, Choose another one...", DialogText);
        Assert.False(Object.FindObjectOfType<StainTask>().hasMaterial);
        Click(Bottles[stain - 1], 5.5f);
        Assert.True(Object.FindObjectOfType<StainTask>().hasMaterial);
        Assert.True(RunUntil(() => Scenes.Tap("use"), 2));
        AssertMovedOnOnce(15);
    }

    /// <summary>The machine draws each of its three stains, the detergent one too.</summary>
    [Fact]
    public void TheMachineDrawsEachOfTheThreeStains()
    {
        var drawn = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 40; i++)
        {
            StainTask machine = new GameObject("Machine").AddComponent<StainTask>();
            Engine.Step();
            drawn.Add(machine.stainType);
        }
        Assert.True(drawn.SetEquals(new[] { 1, 2, 3 }));
    }

    /// <summary>The school bag carried to the child and handed over with Use goes into the
    /// bag's place, the child thanks and follows, and the objective moves on once.</summary>
    [Fact]
    public void HandingTheSchoolBagToTheChildMakesHerFollow()
    {
        Constants.selectedLevel = 10;
        QuestSystem.Task task = HomeTask("Lunch", 7);
        Scenes.Child(task.TaskPrefab, "Traffic").AddComponent<ITSCarSpawnerController>();
        Place<Transform>(task.TaskPrefab, "SchoolBag", "PickupItem", 3);
        var lunch = Place<GiveLunchToChildren>(task.TaskPrefab, "KidTrigger", "UseItem", 7);
        lunch.bag = task.TaskPrefab.transform.Find("SchoolBag").gameObject;
        lunch.bagPosition = Scenes.Child(task.TaskPrefab, "BagPosition");
        lunch.bagPosition.transform.position = new Vector3(2, 0, 9);
        lunch.endGlow = Scenes.Child(task.TaskPrefab, "EndGlow");
        lunch.endGlow.SetActive(false);
        GameObject kid = Scenes.Child(task.TaskPrefab, "Kid");
        kid.transform.position = new Vector3(2, 0, 9);
        kid.AddComponent<NavMeshAgent>().enabled = false;
        kid.AddComponent<NPCFollow>();
        PlayHome(task, StartTasks()[1]);
        PickUp();
        Assert.True(WalkAndTap("use"));
        Assert.Equal(new Vector3(2, 0, 9), GameObject.Find("SchoolBag").transform.position);
        Assert.Equal("Thanks Mom!\nYou are the best.", DialogText);
        Assert.True(GameObject.Find("EndGlow") != null);
        Vector3 playerAt = Player.transform.position;
        Engine.Run(3);
        Assert.True(Vector3.Distance(GameObject.Find("Kid").transform.position, playerAt) < 0.5f);
        Assert.Equal("Take him to the baby pool.", Object.FindObjectOfType<ObjectiveManager>().ObjectiveText.text);
        Assert.Empty(Engine.Errors);
    }

    static string Objective { get { return Object.FindObjectOfType<ObjectiveManager>().ObjectiveText.text; } }

    /// <summary>A paint bucket at x=3 in front of the mixing view, with its pour effect.</summary>
    static GameObject Bucket(GameObject parent, string name, float x)
    {
        GameObject bucket = Place<Animator>(parent, name, "Untagged", 2).gameObject;
        bucket.transform.position = new Vector3(x, 1, 2);
        bucket.GetComponent<BoxCollider>().size = Vector3.one * 0.4f;
        Scenes.Child(bucket, "Pour").AddComponent<ParticleSystem>();
        return bucket;
    }

    /// <summary>Use at the paints, tap the blue and the yellow bucket: the green one can be
    /// picked; carried to its place, it makes the brush pickable and completes the task once.</summary>
    [Fact]
    public void MixingGreenPaintAndPlacingTheBucketCompletesTheTask()
    {
        Constants.selectedLevel = 25;
        QuestSystem.Task task = HomeTask("MixPaint", 3);
        PaintTask paint = Place<PaintTask>(task.TaskPrefab, "Paints", "UseItem", 3);
        paint.camPos = Scenes.Child(task.TaskPrefab, "PaintCam");
        paint.camPos.transform.position = new Vector3(3, 1, 0);
        paint.blueBucket = Bucket(task.TaskPrefab, "PaintBucketBlue", 2.7f);
        paint.yellowBucket = Bucket(task.TaskPrefab, "PaintBucketYellow", 3.3f);
        DropTask green = Place<DropTask>(task.TaskPrefab, "PaintBucketGreen", "PickupItem", 5);
        green.GetComponent<BoxCollider>().enabled = false;
        Scenes.Child(green.gameObject, "Paint").AddComponent<MeshRenderer>();
        Scenes.Child(green.gameObject, "GreenPaint").AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(1, 1);
        paint.greenBucket = green.gameObject;
        green.DropPosition = Place<Transform>(task.TaskPrefab, "DiningRoom", "dropPlace", 9).transform;
        var brush = Place<PaintBrushBehavior>(task.TaskPrefab, "PaintBrush", "PickupItem", 9);
        brush.GetComponent<BoxCollider>().enabled = false;
        PlayHome(task, StartTasks()[1]);
        Assert.True(WalkAndTap("use"));
        Assert.Equal(new Vector3(3, 1, 0), Camera.main.transform.position);
        Assert.Equal("Mix blue and yellow paint to make green paint", Objective);
        Click("PaintBucketBlue", 0.5f);
        Click("PaintBucketYellow", 4);
        Assert.Equal("Pick up the paint bucket.", Objective);
        Texture mixed = GameObject.Find("GreenPaint").GetComponent<MeshRenderer>().material.mainTexture;
        Assert.Same(mixed, GameObject.Find("PaintBucketGreen").transform.Find("Paint").GetComponent<MeshRenderer>().material.mainTexture);
        PickUp();
        DropAtPlace();
        Assert.Equal("Place paint bucket in the dining room.", Objective);
        Engine.Run(0.1f);
        Assert.Equal("PaintBrush", Player.GetComponent<InteractionManager>().ToPickUp.name);
        AssertMovedOnOnce(15);
    }

    /// <summary>With the brush in hand, Use at the wall paints a coat and offers a second; the
    /// second coat completes the task once.</summary>
    [Fact]
    public void TwoCoatsOnTheWallCompleteTheTask()
    {
        QuestSystem.Task task = HomeTask("PaintWall", 7);
        Place<Transform>(task.TaskPrefab, "PaintBrush", "PickupItem", 3);
        WallBehavior wall = Place<WallBehavior>(task.TaskPrefab, "Wall", "UseItem", 7);
        wall.gameObject.AddComponent<MeshRenderer>().material.color = new Color(0, 1, 0, 0);
        Scenes.Child(task.TaskPrefab, "PlayerStandingPosition").transform.position = new Vector3(0, 0, 6.5f);
        PlayHome(task, StartTasks()[1]);
        PickUp();
        Assert.True(WalkAndTap("use"));
        Engine.Step();
        Assert.Equal(new Vector3(0, 0, 6.5f), Player.transform.position);
        Assert.Equal("paint", Engine.AnimatorState(Player.GetComponent<Animator>()));
        Assert.True(RunUntil(() => Scenes.Tap("use"), 7));
        Engine.Run(5.5f);
        Assert.True(GameObject.Find("Wall").GetComponent<MeshRenderer>().material.color.a > 0.25f);
        AssertMovedOnOnce(15);
    }

    /// <summary>The Rattle button far from the hidden baby shows "not found"; near it the baby
    /// is found, crawls to the player and the task completes once.</summary>
    [Fact]
    public void TheRattleFindsTheHiddenBabyNearby()
    {
        QuestSystem.Task task = HomeTask("FindBaby", 12);
        task.TaskPrefab.tag = "FindBaby";
        BaByPosition baby = Place<BaByPosition>(task.TaskPrefab, "Baby", "FindBaby", 9);
        baby.gameObject.AddComponent<NavMeshAgent>();
        baby.gameObject.AddComponent<Animator>();
        baby.Target = new Vector3(0, 0, 12);
        baby.BabyPosition = new Vector3(0, 0.5f, 12);
        MenuItemInteraction menu = null;
        PlayHome(new[] { task, StartTasks()[1] }, refs =>
        {
            refs.SoundForBaby = Scenes.Child(refs.gameObject, "SoundForBaby");
            menu = Object.FindObjectOfType<MenuItemInteraction>();
            menu.Babyfound = Scenes.Child(refs.GamePlayUI, "Babyfound");
            menu.Notfound = Scenes.Child(refs.GamePlayUI, "Notfound");
            var rattle = refs.players[0].AddComponent<SphereCasting>();
            rattle.Rattle = Scenes.Child(refs.GamePlayUI, "Rattle");
            rattle.Rattle.AddComponent<Image>();
            rattle.Rattle.AddComponent<Button>().onClick.AddListener(() => menu.OnButtonPress("Rattle"));
            foreach (GameObject panel in new[] { rattle.Rattle, menu.Babyfound, menu.Notfound }) panel.SetActive(false);
        });
        Engine.Run(4);
        Assert.Equal(new Vector3(0, 0.5f, 12), GameObject.Find("Baby").transform.position);
        Assert.True(GameObject.Find("SoundForBaby") != null);
        Assert.True(Scenes.Tap("Rattle"));
        Assert.True(GameObject.Find("Notfound") != null);
        Engine.Run(2.1f);
        Assert.Null(GameObject.Find("Notfound"));
        Engine.SetAxis("Vertical", 1);
        Engine.Run(4);
        Engine.SetAxis("Vertical", 0);
        Assert.True(Scenes.Tap("Rattle"));
        Assert.True(GameObject.Find("Babyfound") != null);
        Assert.Null(GameObject.Find("SoundForBaby"));
        Vector3 playerAt = Player.transform.position;
        Engine.Run(1.5f);
        Assert.True(Vector3.Distance(GameObject.Find("Baby").transform.position, playerAt) < 2);
        AssertMovedOnOnce(15);
    }

    /// <summary>The crying baby can be picked once the toy is put away; carried to the cot and
    /// put down, it completes the task once.</summary>
    [Fact]
    public void TheBabyIsPickedAfterTheToyAndPutInTheCot()
    {
        QuestSystem.Task task = HomeTask("PutBabyInCot", 12);
        DropTask toy = Place<DropTask>(task.TaskPrefab, "Toy", "PickupItem", 3);
        toy.DropPosition = Place<Transform>(task.TaskPrefab, "ToyBox", "dropPlace", 6).transform;
        BabyBehavior baby = Place<BabyBehavior>(task.TaskPrefab, "Baby", "Untagged", 9);
        baby.endTask = Place<Transform>(task.TaskPrefab, "Cot", "dropPlace", 12).gameObject;
        baby.endTask.GetComponent<BoxCollider>().enabled = false;
        DropTask babyDrop = baby.gameObject.AddComponent<DropTask>();
        babyDrop.DropPosition = baby.endTask.transform;
        babyDrop.enabled = false;
        PlayHome(task, StartTasks()[1]);
        Assert.Equal("BABYCRYINGSOUND", Object.FindObjectOfType<SoundManager>().soundSource.clip.name);
        PickUp();
        DropAtPlace();
        Engine.Run(1.1f);
        Assert.Equal("Baby", Player.GetComponent<InteractionManager>().ToPickUp.name);
        PickUp();
        Assert.Same(Player.GetComponent<HandPosition>().RightHand, GameObject.Find("Baby").transform.parent);
        DropAtPlace();
        Assert.Equal("Cot", GameObject.Find("Baby").transform.parent.name);
        AssertMovedOnOnce(15);
    }

    /// <summary>Use at the cot with the TV on switches it off and puts the happy baby to sleep;
    /// the objective moves on once.</summary>
    [Fact]
    public void PuttingTheKidToSleepSwitchesTheTvOff()
    {
        QuestSystem.Task task = HomeTask("Sleep", 3);
        task.TaskPrefab.AddComponent<BabyHappyScript>();
        TvTask tv = Place<TvTask>(task.TaskPrefab, "TV", "Untagged", 20);
        tv.gameObject.AddComponent<AudioSource>();
        tv.TvImage = Scenes.Child(tv.gameObject, "Screen");
        GetKidToSleepTask cot = Place<GetKidToSleepTask>(task.TaskPrefab, "Cot", "UseItem", 3);
        cot.baby = Scenes.Child(cot.gameObject, "Kid");
        cot.baby.AddComponent<Animator>();
        PlayHome(task, StartTasks()[1]);
        AudioSource loop = Object.FindObjectOfType<SoundManager>().loopSource;
        Assert.Equal("BOYHAPPY", loop.clip.name);
        Assert.True(WalkAndTap("use"));
        Assert.Null(GameObject.Find("Screen"));
        Assert.False(loop.isPlaying);
        Assert.Equal(true, Engine.AnimatorParameter(GameObject.Find("Kid").GetComponent<Animator>(), "toSleeping"));
        Engine.Run(5);
        Assert.True(GameObject.Find("Objective") != null);
        Assert.Equal("Lets go to the tennis court.", Objective);
        Assert.Equal("Sleep(Clone)", Quest.currentTask.name);
    }

    /// <summary>Use on the mower attaches it; mowing both grass patches leaves the grass-cut
    /// effect on each and completes the task once.</summary>
    [Fact]
    public void MowingEveryGrassPatchCompletesTheTask()
    {
        Engine.RegisterPrefab("Effects/grasscut", Engine.Prefab("grasscut"));
        QuestSystem.Task task = HomeTask("MowLawn", 8);
        task.TaskPrefab.AddComponent<LawnTask>().CuttingGrass = 2;
        LawnMowerTask mower = Place<LawnMowerTask>(task.TaskPrefab, "LawnMower", "UseItem", 3);
        mower.gameObject.AddComponent<AudioSource>();
        mower.GetComponent<BoxCollider>().size = new Vector3(1, 1, 2);
        mower.Leaves = Scenes.Child(mower.gameObject, "Leaves");
        mower.Smoke = Scenes.Child(mower.gameObject, "Smoke");
        Place<CleanTask>(task.TaskPrefab, "Grass1", "Untagged", 7).grass = true;
        Place<CleanTask>(task.TaskPrefab, "Grass2", "Untagged", 10).grass = true;
        PlayHome(task, StartTasks()[1]);
        Assert.True(WalkAndTap("use"));
        Engine.Run(1.1f);
        Assert.Same(Player.transform, GameObject.Find("LawnMower").transform.parent);
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => GameObject.Find("Grass2") == null, 10));
        Engine.SetAxis("Vertical", 0);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "grasscut(Clone)"));
        AssertMovedOnOnce(15);
    }

    /// <summary>A dirt pile only prompts a player without the vacuum; with the vacuum in hand
    /// each pile is cleaned, and the last one completes the task once (junk piles counted by
    /// Level11aClean, dirt patches by LawnTask).</summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void VacuumingEveryPileCompletesTheTask(bool junk)
    {
        QuestSystem.Task task = HomeTask("Vacuum", 9);
        if (junk) task.TaskPrefab.AddComponent<Level11aClean>().junk = 2;
        else task.TaskPrefab.AddComponent<LawnTask>().CuttingGrass = 2;
        foreach (var pile in new[] { ("Pile1", 3f), ("Pile2", 9f) })
            if (junk) Place<JunkPile>(task.TaskPrefab, pile.Item1, "Untagged", pile.Item2);
            else Place<CleanTask>(task.TaskPrefab, pile.Item1, "Untagged", pile.Item2).dirt = true;
        Scenes.Child(Place<Transform>(task.TaskPrefab, "vacuum", "PickupItem", 6).gameObject, "Air").SetActive(false);
        PlayHome(task, StartTasks()[1]);
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => DialogText == "clean this dirt patch", 5));
        Assert.True(Player.transform.position.z > 1);
        Assert.True(Object.FindObjectOfType<TutorialManager>().Dialog.transform.GetChild(0).gameObject.activeSelf);
        PickUp();
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => GameObject.Find("Air") != null, 5));
        Assert.True(RunUntil(() => GameObject.Find("Pile2") == null, 5));
        Engine.SetAxis("Vertical", -1);
        Assert.True(RunUntil(() => GameObject.Find("Pile1") == null, 20));
        Engine.SetAxis("Vertical", 0);
        AssertMovedOnOnce(15);
    }

    /// <summary>Use at the car with nothing in hand asks for the sponge; with the sponge the car
    /// is washed clean and the task completes once.</summary>
    [Fact]
    public void WashingTheCarNeedsTheSponge()
    {
        QuestSystem.Task task = HomeTask("CleanCar", 3);
        CleanCarTask wash = Place<CleanCarTask>(task.TaskPrefab, "CarWash", "UseItem", 3);
        wash.Car = Scenes.Child(task.TaskPrefab, "Car");
        wash.Car.AddComponent<MeshRenderer>();
        wash.CleanMaterial = new Material((Shader)null) { name = "CleanCar" };
        wash.finalposition = Scenes.Child(wash.gameObject, "WashSpot").transform;
        Scenes.Child(Place<Transform>(task.TaskPrefab, "Sponge", "PickupItem", 6).gameObject, "Foam").SetActive(false);
        PlayHome(task, StartTasks()[1]);
        Assert.True(WalkAndTap("use"));
        Assert.Equal("Use Sponge to clean", DialogText);
        PickUp();
        Assert.True(WalkAndTap("use", -1));
        Engine.Step();
        Assert.Equal("carwash", Engine.AnimatorState(Player.GetComponent<Animator>()));
        Assert.True(GameObject.Find("Foam") != null);
        Assert.Equal(new Vector3(0, 0.5f, 3), Player.transform.position);
        Engine.Run(6);
        Assert.StartsWith("CleanCar", GameObject.Find("Car").GetComponent<MeshRenderer>().material.name);
        AssertMovedOnOnce(15);
    }
}
