/*
 * Tests the fire and insect sprays. PlaySpray gives References the spray bar UI, all hidden,
 * before the errand plays. Can builds a can to pick up, whose nozzle particle system sends
 * collision messages, and the IxnofenController that holds it. Spray uses a spray point and runs
 * for a set time between the Spray1 and Spray2 SetPosition messages. In the fire tests a moving
 * fire on a nav agent heads for the gas at z 25: spraying it and then the main fire wins, and
 * leaving it loses. Other tests cover the kitchen extinguisher, two linked insect groups with an
 * ant, and three ant nests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Fire (FireTask; Level10Manager with MovingFireCollision and insects (IxnofenController,
/// KillInsects, AntInfestation, AntAI).</summary>
public class SprayTests : ErrandWorld
{
    /// <summary>The gameplay scene with the spray bars the Inspector sets on References.</summary>
    static void PlaySpray(params QuestSystem.Task[] tasks)
    {
        PlayErrand(refs =>
        {
            refs.emptyBar = Scenes.Child(refs.GamePlayUI, "EmptyBar");
            refs.insects = Scenes.Child(refs.emptyBar, "Insects");
            refs.insectsFill = Scenes.Child(refs.emptyBar, "InsectsFill");
            refs.insectsFill.AddComponent<Image>();
            refs.fire = Scenes.Child(refs.emptyBar, "Fire");
            refs.fireFill = Scenes.Child(refs.emptyBar, "FireFill");
            refs.fireFill.AddComponent<Image>();
            // Each bar child and then the bar itself are deactivated, so a bar found active later
            // was switched on by the level.
            foreach (Transform bar in refs.emptyBar.transform) bar.gameObject.SetActive(false);
            refs.emptyBar.SetActive(false);
        }, tasks);
    }

    /// <summary>A spray can to pick up, whose nozzle sprays forward, and the IxnofenController using it.</summary>
    static IxnofenController Can(GameObject prefab, string name, Vector3 place, Vector3 nozzle)
    {
        GameObject can = Spot(prefab, name, place, "PickupItem", 1);
        var spray = Scenes.Child(can, "Nozzle").AddComponent<ParticleSystem>();
        // Turned against the pose the spray clip gives the can in the hand (HandPosition.SetPosition).
        spray.transform.localEulerAngles = nozzle;
        // With playOnAwake off, nothing is emitted until the spray is started.
        spray.playOnAwake = false;
        var collision = spray.collision;
        collision.enabled = true;
        // sendCollisionMessages makes Unity call OnParticleCollision on the objects the particles
        // hit, so every target needs a solid collider, which Target adds.
        collision.sendCollisionMessages = true;
        var ixnofen = Scenes.Child(prefab, "Ixnofen").AddComponent<IxnofenController>();
        ixnofen.spray = spray;
        return ixnofen;
    }

    /// <summary>A solid thing the spray can hit.</summary>
    static GameObject Target(GameObject parent, string name, Vector3 place)
    {
        GameObject target = Scenes.Child(parent, name);
        target.transform.position = place;
        target.AddComponent<BoxCollider>();
        return target;
    }

    /// <summary>
    /// The can lies on the walking line at z 3, the hall spray point at z 6, and the kitchen spray
    /// point off to the east at x 6.
    /// </summary>
    static readonly Vector3 CanPlace = new Vector3(0, 0.5f, 3);
    static readonly Vector3 Hall = new Vector3(0, 0, 6);
    static readonly Vector3 Kitchen = new Vector3(6, 0, 7);

    /// <summary>The level 10 fire: a fire walking down the hall to the gas, and the main fire east of the kitchen.</summary>
    static QuestSystem.Task Fires()
    {
        QuestSystem.Task task = Errand("Fires", out GameObject prefab);
        IxnofenController ixnofen = Can(prefab, "Spray_Ext", CanPlace, new Vector3(0, 90, 0));
        Spot(prefab, "Hall", Hall, "SprayPoint");
        GameObject main = Target(prefab, "MainFire", new Vector3(10, 0.5f, 7));
        var manager = main.AddComponent<Level10Manager>();
        manager.ixnofen = ixnofen;
        manager.fire = Scenes.Child(main, "Flames").AddComponent<ParticleSystem>();
        manager.fire2 = Scenes.Child(prefab, "GasFire");
        // The gas fire starts hidden; the losing test waits for it to appear.
        manager.fire2.SetActive(false);
        manager.SprayPoint = Spot(prefab, "Kitchen", Kitchen, "SprayPoint").GetComponent<BoxCollider>();
        // The kitchen spray point starts disabled; the winning test expects it to be enabled once
        // the moving fire is gone.
        manager.SprayPoint.enabled = false;
        manager.target = Scenes.Child(prefab, "Gas").transform;
        // The gas lies straight down the hall at z 25, ahead of the moving fire at z 9.
        manager.target.position = new Vector3(0, 0, 25);
        manager.finalCam = Scenes.Child(prefab, "FinalCam").transform;
        manager.finalCamPos = Scenes.Child(prefab, "FinalCamPos").transform;
        // This is the camera position the losing test expects finalCam to end on.
        manager.finalCamPos.position = new Vector3(0, 9, 20);
        GameObject moving = Target(prefab, "MovingFire", new Vector3(0, 0.5f, 9));
        manager.MovingFire = moving.AddComponent<UnityEngine.AI.NavMeshAgent>();
        // At speed 0.5 the fire needs about 32 seconds to cover the 16 units to the gas, which is
        // why the losing test waits up to 40.
        manager.MovingFire.speed = 0.5f;
        var collision = moving.AddComponent<MovingFireCollision>();
        collision.fire = manager;
        collision.fireParticle = Scenes.Child(moving, "Flames").AddComponent<ParticleSystem>();
        return task;
    }

    /// <summary>Presses Use at the spray point, lets the spray clip run for the time, and sends its end event.</summary>
    static void Spray(Vector3 point, float seconds)
    {
        Use(point);
        Player.SendMessage("SetPosition", "Spray1");
        Engine.Run(seconds);
        Player.SendMessage("SetPosition", "Spray2");
    }

    [Fact]
    public void SprayingTheWalkingFireThenTheMainFireWinsOnce()
    {
        PlaySpray(Fires(), StartTasks()[1]);
        PickUp(CanPlace);
        // Two seconds of spraying in the hall must remove the moving fire and enable the kitchen
        // point.
        Spray(Hall, 2);
        Assert.False(GameObject.Find("MovingFire"));
        Assert.True(Object.FindObjectOfType<Level10Manager>().SprayPoint.enabled);
        Spray(Kitchen, 4);
        // The moving fire's Flames went with it, so Find returns the main fire's flames here.
        Assert.False(GameObject.Find("Flames").GetComponent<ParticleSystem>().isPlaying);
        AdvancedOnce(25);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheFireReachingTheGasLosesOnce()
    {
        PlaySpray(Fires());
        // Nobody sprays, so the fire walks on until the gas fire shows.
        Assert.True(RunUntil(() => GameObject.Find("GasFire"), 40));
        Engine.Run(1);
        // Once the gas fire is burning, the kitchen spray point must stay disabled.
        Assert.False(Object.FindObjectOfType<Level10Manager>().SprayPoint.enabled);
        Engine.Run(7);
        Assert.Equal(new Vector3(0, 9, 20), Object.FindObjectOfType<Level10Manager>().finalCam.position);
        // Exactly one failed level end and no complete one.
        Assert.Equal(1, LevelEnds("failed"));
        Assert.Equal(0, LevelEnds("complete"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheExtinguisherUsedOnTheKitchenFirePutsItOutAndCompletesTheTaskOnce()
    {
        QuestSystem.Task task = Errand("KitchenFire", out GameObject prefab);
        // The foam starts hidden; using the stove with the extinguisher must show it, and 6.5
        // seconds later it must be gone along with the flames.
        Scenes.Child(Spot(prefab, "fireextinguisher", CanPlace, "PickupItem", 1), "Foam").SetActive(false);
        var fire = Spot(prefab, "Stove", Hall).AddComponent<FireTask>();
        fire.fire = Scenes.Child(fire.gameObject, "Flames");
        fire.finalposition = Scenes.Child(fire.gameObject, "Stand").transform;
        // The stand at z 5.5 is where the use must place the player, and the check is exact.
        fire.finalposition.position = new Vector3(0, 0, 5.5f);
        fire.slidingDoor = Scenes.Child(prefab, "KitchenDoor");
        var door = fire.slidingDoor.AddComponent<OpenBehaviour>();
        door.Object = Scenes.Child(fire.slidingDoor, "Panel").transform;
        door.Target = Scenes.Child(fire.slidingDoor, "Opened").transform;
        door.Target.position = new Vector3(2, 0, 0);
        PlayErrand(task, StartTasks()[1]);
        // The door panel must already have moved towards its opened target at x 2 when play
        // begins.
        Assert.True(GameObject.Find("Panel").transform.position.x > 1);
        PickUp(CanPlace);
        Use(Hall);
        Assert.Equal(new Vector3(0, 0, 5.5f), Player.transform.position);
        Assert.True(GameObject.Find("Foam"));
        Engine.Run(6.5f);
        Assert.False(GameObject.Find("Flames"));
        Assert.False(GameObject.Find("Foam"));
        AdvancedOnce();
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Two insect groups side by side at the end of the hall, and an ant walking in front of them.</summary>
    [Fact]
    public void SprayingBothInsectGroupsAndTheAntCleansTheHouseOnce()
    {
        QuestSystem.Task task = Errand("Insects", out GameObject prefab);
        IxnofenController ixnofen = Can(prefab, "Spray", CanPlace, new Vector3(-90, 0, 0));
        ixnofen.isInsectsLevel = true;
        Spot(prefab, "Hall", Hall, "SprayPoint");
        var groups = new KillInsects[2];
        for (int i = 0; i < 2; i++)
        {
            // 1.2 * i - 0.6 puts the groups at x -0.6 and x 0.6, one on each side of the walking
            // line at z 11.
            groups[i] = Target(prefab, "Insects" + i, new Vector3(1.2f * i - 0.6f, 0.5f, 11)).AddComponent<KillInsects>();
            groups[i].fly = Scenes.Child(groups[i].gameObject, "Flies").AddComponent<ParticleSystem>();
            groups[i].cockroch = Scenes.Child(groups[i].gameObject, "Roaches").AddComponent<ParticleSystem>();
            groups[i].glow = Scenes.Child(groups[i].gameObject, "glow" + i);
            groups[i].ixnofen = ixnofen;
        }
        // Each group points at the other.
        groups[0].Insects = groups[1];
        groups[1].Insects = groups[0];
        var ant = Target(prefab, "Ant", new Vector3(-1, 0.5f, 9)).AddComponent<AntAI>();
        ant.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
        // startPoint is the ant's own transform, so it walks from x -1 towards AntEnd at x 1; the
        // test checks it has left x -1 by the time the can is picked up.
        ant.startPoint = ant.transform;
        ant.endPoint = Scenes.Child(prefab, "AntEnd").transform;
        ant.endPoint.position = new Vector3(1, 0.5f, 9);
        PlaySpray(task, StartTasks()[1]);
        Assert.True(GameObject.Find("InsectsFill"));
        PickUp(CanPlace);
        Assert.True(GameObject.Find("Ant").transform.position.x > -1);
        // Five seconds of spraying must remove the ant and both glows, stop the flies, and fill
        // the insect bar to 1.
        Spray(Hall, 5);
        Assert.False(GameObject.Find("Ant"));
        Assert.False(GameObject.Find("glow0") || GameObject.Find("glow1"));
        Assert.False(GameObject.Find("Flies").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1f, Object.FindObjectOfType<References>().insectsFill.GetComponent<Image>().fillAmount);
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheBugSprayOnThreeAntNestsCompletesTheTaskOnceAndEmptyHandsGetAHint()
    {
        QuestSystem.Task task = Errand("Ants", out GameObject prefab);
        prefab.AddComponent<AntInfestation>();
        Spot(prefab, "BugKillerSpray", CanPlace, "PickupItem", 1);
        Vector3[] nests = { new Vector3(-4, 0, 6), Hall, new Vector3(4, 0, 6) };
        for (int i = 0; i < 3; i++)
        {
            GameObject nest = Spot(prefab, "AntsPosition" + i, nests[i]);
            for (int c = 0; c < 4; c++) Scenes.Child(nest, "Ant" + c);
            // The fourth child of each nest gets the particle system whose start colour must turn
            // red once that nest is sprayed.
            nest.transform.GetChild(3).gameObject.AddComponent<ParticleSystem>();
        }
        PlayErrand(task, StartTasks()[1]);
        Use(Hall);
        // Using a nest before taking the spray gives the hint, and the nest stays.
        Assert.Equal("Find the bug spray first.", Dialog);
        Engine.Run(3);
        Assert.True(GameObject.Find("AntsPosition1"));
        PickUp(CanPlace);
        for (int i = 0; i < 3; i++)
        {
            Use(nests[i]);
            Assert.Equal(Color.red, GameObject.Find("AntsPosition" + i).transform.GetChild(3).GetComponent<ParticleSystem>().startColor);
            if (i == 0) // run out of the nest and back in while its ants die: it is not offered again
            {
                Assert.True(Scenes.Tap("Run"));
                Engine.SetAxis("Vertical", 1);
                Engine.Run(0.5f);
                Engine.SetAxis("Vertical", -1);
                // Half a second out and then back in, the use button must not come back within 1
                // second.
                Assert.False(RunUntil(() => Scenes.Tap("use"), 1));
                Engine.SetAxis("Vertical", 0);
                Assert.True(Scenes.Tap("Run"));
            }
            Engine.Run(2.5f);
            // 2.5 seconds after spraying, the nest must be gone.
            Assert.False(GameObject.Find("AntsPosition" + i));
        }
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }
}
