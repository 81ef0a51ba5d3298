/*
 * Checks game scripts that sit around the levels, each test building its own objects and driving
 * time with Engine.Step, Engine.Run or RunUntil. These cover family and crowd spawning near the
 * player, roaming animals, children walking up to speak, memory-based quality settings, small
 * visual and IK helpers, Bezier curves, and tap selection across layers. RunUntil is always
 * asserted true, so each condition must hold within the seconds it is given.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Velnotia;
using Velnotia.TextureBlock;
using Xunit;

/// <summary>Around the levels: people, small visual helpers, Bezier curves, touch demos.</summary>
public class AroundTests : World
{
    [Fact]
    public void TheFamilyIsSpawnedAtItsPlacesCrowdsSleepOutsideThePlayersZoneAndAnimalsRoam()
    {
        Play(StartTasks());
        var places = new GameObject("Placement").AddComponent<PlacementOfFamily>();
        places.spawnPoints = new[] { new GameObject("A").transform, new GameObject("B").transform };
        places.spawnPoints[1].position = new Vector3(4, 0, 0);
        var family = new GameObject("Family");
        // The family object is kept inactive until populationObject is filled, so the manager's
        // enable-time code sees the list once it is switched on.
        family.SetActive(false);
        var manager = family.AddComponent<FamilyManager>();
        manager.populationObject = new[] { new FamilyPopulation { NPC = Engine.Prefab("Grandma"), Frequency = 1 }, new FamilyPopulation { NPC = Engine.Prefab("Aunt"), Frequency = 3 } };
        family.SetActive(true);
        Engine.Step();
        // After one step the counts read 0 and 1, and the Aunt clone stands on the second spawn
        // point at x = 4.
        Assert.Equal(new[] { 0, 1 }, manager.objectsCount.ToArray());
        Assert.Equal(new Vector3(4, 0, 0), GameObject.Find("Aunt(Clone)").transform.position);
        Assert.Same(family.transform, GameObject.Find("Grandma(Clone)").transform.parent);

        GameObject zone = Scenes.Child(Player, "NPCZone");
        // The zone is a 6-unit trigger box on the player, so it reaches 3 units each way from the
        // player's position.
        zone.AddComponent<BoxCollider>().size = new Vector3(6, 6, 6);
        zone.GetComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<NPCSpawner>();
        var crowd = new GameObject("Crowd").AddComponent<NPCPopulation>();
        crowd.transform.position = new Vector3(0, 0, 9);
        crowd.gameObject.AddComponent<BoxCollider>();
        GameObject walker = Scenes.Child(crowd.gameObject, "Walker");
        // The crowd starts hidden. Walking forward must show the walker by the time the player is
        // past z = 4, and hide it again once past z = 11.
        crowd.DisableNPC();
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => walker.activeSelf, 10));
        Assert.True(Player.transform.position.z > 4);
        Assert.True(RunUntil(() => !walker.activeSelf, 10));
        Assert.True(Player.transform.position.z > 11);

        GameObject dog = new GameObject("Dog");
        dog.transform.position = new Vector3(-4, 0, 3);
        Animator animal = dog.AddComponent<Animator>();
        NavMeshAgent legs = dog.AddComponent<NavMeshAgent>();
        dog.AddComponent<AnimalsWalk>();
        Engine.Step();
        // The first step must choose a destination away from the dog's start, and the next step
        // must set Speed above zero.
        Vector3 point = legs.destination;
        Assert.NotEqual(new Vector3(-4, 0, 3), point);
        Engine.Step();
        Assert.True((float)Engine.AnimatorParameter(animal, "Speed") > 0);
        Assert.True(RunUntil(() => dog.transform.position == point, 15));
        // Once at the point, the dog stays for 1.5 seconds with Speed at 0. It must then leave for
        // a new destination.
        Engine.Run(1.5f);
        Assert.Equal(point, dog.transform.position);
        Assert.Equal(0f, Engine.AnimatorParameter(animal, "Speed"));
        Assert.True(RunUntil(() => dog.transform.position != point, 5));
        Assert.NotEqual(point, legs.destination);
    }

    [Theory]
    [InlineData(typeof(BookFind), "Can You find me History Book Father")]
    [InlineData(typeof(BoyFire), "There is fire in the kitchen")]
    public void AChildWalksUpToTheParentAndSpeaks(System.Type type, string line)
    {
        Play(StartTasks());
        GameObject child = new GameObject("Child");
        child.transform.position = new Vector3(6, 0, 6);
        Animator animator = child.AddComponent<Animator>();
        child.AddComponent<NavMeshAgent>();
        // BookFind and BoyFire both have a public field named Target, so one reflection call sets
        // it on whichever component AddComponent(type) created.
        type.GetField("Target").SetValue(child.AddComponent(type), Player.transform);
        Engine.Run(0.5f);
        // The child is moving half a second in, with motion at 1. It must speak its line within 5
        // seconds, closer than 2 units to the player and with motion back at 0.
        Assert.Equal(1f, Engine.AnimatorParameter(animator, "motion"));
        Text dialog = Object.FindObjectOfType<TutorialManager>().Dialog_Text;
        Assert.True(RunUntil(() => dialog.text == line, 5));
        Assert.True(Vector3.Distance(child.transform.position, Player.transform.position) < 2);
        Assert.Equal(0f, Engine.AnimatorParameter(animator, "motion"));
        Engine.Run(3.1f);
        // 3.1 seconds after the line, the dialog's first child must be hidden again.
        Assert.False(dialog.transform.GetChild(0).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1024, 100f, false)]
    [InlineData(8192, 1000f, true)]
    public void QualityShortensTheViewOnlyOnASmallMachine(int memory, float far, bool crowds)
    {
        Engine.SetMemorySize(memory);
        var cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>().farClipPlane = 1000;
        cam.AddComponent<ManualCameraClipping>().defaultClipDistance = 1000;
        var settings = new GameObject("Quality");
        // Kept inactive until the camera and the three crowd objects are assigned, so Quality
        // reads them when switched on.
        settings.SetActive(false);
        var quality = settings.AddComponent<Quality>();
        quality.mainCam = cam;
        quality.itsManager = new GameObject("ITS");
        quality.itsSpawner = new GameObject("Spawner");
        quality.populationManager = new GameObject("Population");
        settings.SetActive(true);
        Assert.Equal(far, cam.GetComponent<Camera>().farClipPlane);
        Assert.Equal(far, cam.GetComponent<ManualCameraClipping>().defaultClipDistance);
        // crowds is true only when all three crowd objects stay active, which is expected for 8192
        // of memory, with a far plane of 1000, but not for 1024, with 100.
        Assert.Equal(crowds, quality.populationManager.activeSelf && quality.itsManager.activeSelf && quality.itsSpawner.activeSelf);
    }

    [Fact]
    public void TheVisualHelpersDoTheirChange()
    {
        // Sound is off, so the soundcheck's AudioSource must not be playing.
        UserPrefs.isSound = false;
        GameObject go = new GameObject("Helpers");
        go.SetActive(false);
        go.AddComponent<MeshRenderer>();
        var fading = go.AddComponent<MaterialFading>();
        fading.color = new Color(1, 0, 0, 0);
        fading.fadeSpeed = 1;
        fading.targetAlpha = 0.5f;
        go.AddComponent<TextureAnimation>();
        GameObject shown = new GameObject("Shown");
        go.AddComponent<SwitchOnOff>().objects = new[] { shown };
        Image image = go.AddComponent<Image>();
        var switchColor = go.AddComponent<SwitchColor>();
        switchColor.image = image;
        switchColor.intialColor = Color.white;
        switchColor.targetColor = Color.green;
        go.AddComponent<PlayerHealthBarController>();
        go.AddComponent<AudioSource>().clip = Engine.BlankClip("Music");
        go.AddComponent<soundcheck>();
        var hand = new GameObject("HandTarget").transform;
        hand.position = new Vector3(1, 2, 3);
        go.AddComponent<Dem>().Hand_Target = hand;
        go.GetComponent<Dem>().Hand_Hint = hand;
        var demo = go.AddComponent<DemoID>();
        demo.Target = hand;
        demo.player_animator = new GameObject("Arm").AddComponent<Animator>();
        var curve = go.AddComponent<BuizerCurve>();
        curve.start = curve.mid = go.transform;
        curve.end = new GameObject("End").transform;
        curve.end.position = new Vector3(4, 0, 0);
        curve.Target = new GameObject("OnCurve");
        go.SetActive(true);
        // Starts an IK pass on the object's Animator so that Dem can set the right-hand goal that
        // is read back further down.
        Engine.SetIKPass(go.GetComponent<Animator>(), 0, true);
        Assert.False(shown.activeSelf);
        Engine.Run(0.4f);
        Material material = go.GetComponent<Renderer>().material;
        // Alpha starts at 0 with target 0.5 and speed 1. After 0.4 seconds it is expected in
        // 0.3–0.5, and after 0.3 more in 0.1–0.4.
        Assert.InRange(material.color.a, 0.3f, 0.5f);
        Assert.InRange(material.mainTextureOffset.x, 0.9f, 0.93f);
        // The image is green at 0.4 seconds and white again after 0.3 + 0.3 more.
        Assert.Equal(Color.green, image.canvasRenderer.GetColor());
        Assert.False(go.GetComponent<AudioSource>().isPlaying);
        Engine.Run(0.3f);
        Assert.InRange(material.color.a, 0.1f, 0.4f);
        go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Engine.Run(0.3f);
        Assert.Equal(Color.white, image.canvasRenderer.GetColor());
        go.GetComponent<PlayerHealthBarController>().setHealth(0.4f);
        Assert.Equal(0.4f, image.fillAmount);
        var goal = Engine.AnimatorIKGoal(go.GetComponent<Animator>(), AvatarIKGoal.RightHand);
        Assert.Equal(hand.position, goal.position);
        // Dem puts the right-hand goal on the hand target with a weight between 0.2 and 0.35.
        // DemoID sets its arm's goal there with full weight.
        Assert.InRange(goal.positionWeight, 0.2f, 0.35f);
        Assert.Equal((hand.position, 1f), (Engine.AnimatorIKGoal(demo.player_animator, AvatarIKGoal.RightHand).position, Engine.AnimatorIKGoal(demo.player_animator, AvatarIKGoal.RightHand).positionWeight));
        Engine.Step(0.5f);
        go.SendMessage("OnDrawGizmos");
        // With start and mid at the origin and End at (4,0,0), a quadratic curve gives t² × 4 on
        // x: t = 0.5 yields (1,0,0), the point expected on the curve.
        Assert.Equal(new Vector3(1, 0, 0), curve.Target.transform.position);
    }

    [Fact]
    public void BezierCurvesGivePointsAndDirectionsInTheWorld()
    {
        GameObject go = new GameObject("Block");
        go.transform.position = new Vector3(0, 1, 0);
        // Adding TextureBlock brings a BezierCurve and a MeshRenderer along with it.
        go.AddComponent<TextureBlock>();
        BezierCurve curve = go.GetComponent<BezierCurve>();
        Assert.NotNull(go.GetComponent<MeshRenderer>());
        curve.Reset();
        curve.points[2] = new Vector3(3, 3, 0);
        // The block sits at (0,1,0), so every point comes back raised by 1 in y. A t of -1 or 2 is
        // expected to land on the first or last point.
        Assert.Equal(new Vector3(1, 1, 0), curve.GetPoint(-1));
        Assert.Equal(new Vector3(4, 1, 0), curve.GetPoint(2));
        // Changing points[2] leaves the start velocity alone: at t = 0 a cubic's derivative is
        // 3·(P1 − P0), which uses only the first two points. The velocity carries no y offset
        // because directions are not moved by the block's position.
        Assert.Equal(new Vector3(3, 0, 0), curve.GetVelocity(0));
        Assert.Equal(Vector3.right, curve.GetDirection(0));
        Assert.Equal(new Vector3(4, 1, 0), curve.GetPointInWorld(3));
        BezierSpline spline = go.AddComponent<BezierSpline>();
        spline.Reset();
        spline.AddCurve();
        Assert.Equal(2, spline.CurveCount);
        Assert.Equal(new Vector3(7, 0, 0), spline.points[6]);
        // 0.75 across two curves is the middle of the second curve. A straight, evenly spaced
        // curve from x = 4 to 7 is at 5.5 there, plus the block's y of 1.
        Assert.Equal(new Vector3(5.5f, 1, 0), spline.GetPoint(0.75f));
        Assert.Equal(new Vector3(7, 1, 0), spline.GetPoint(1));
        Assert.Equal(Vector3.right, spline.GetDirection(0.5f));
    }

    [Fact]
    public void TappingACubeSelectsItThroughThePickableLayersAndAnExampleLoads()
    {
        Engine.RegisterScene("Example", () => new GameObject("ExampleScene"));
        var ui = new GameObject("UI").AddComponent<MultiLayerUI>();
        ui.gameObject.AddComponent<CubeSelect>();
        ui.gameObject.AddComponent<LoadExamples>();
        var cubes = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The cubes go on layers 8 and 9, so each can be switched off separately for picking.
            cubes[i] = new GameObject("Cube") { layer = 8 + i };
            cubes[i].AddComponent<MeshRenderer>();
        }
        Engine.Step();
        Engine.Tap(cubes[0]);
        Assert.Equal(Color.red, cubes[0].GetComponent<Renderer>().material.color);
        Engine.Tap(cubes[1]);
        Assert.Equal(Color.red, cubes[1].GetComponent<Renderer>().material.color);
        // Selecting cube 1 takes the red off cube 0.
        Assert.Equal(new Color(0.23529412f, 0.56078434f, 0.7882353f), cubes[0].GetComponent<Renderer>().material.color);
        // With Layer1 off, tapping cube 0 must not take the selection from cube 1. With
        // auto-select off, tapping it must not either.
        ui.Layer1(false);
        Engine.Tap(cubes[0]);
        Assert.Equal(Color.red, cubes[1].GetComponent<Renderer>().material.color);
        ui.Layer1(true);
        ui.SetAutoSelect(false);
        Engine.Tap(cubes[0]);
        Assert.Equal(Color.red, cubes[1].GetComponent<Renderer>().material.color);
        ui.GetComponent<LoadExamples>().LoadExample("Example");
        Engine.Step();
        Assert.NotNull(GameObject.Find("ExampleScene"));
        // Loading the registered Example scene brings in its object and removes the UI, so the
        // load replaces the scene.
        Assert.Null(GameObject.Find("UI"));
    }
}
