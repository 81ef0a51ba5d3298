// The host's part: builds in code the objects that the game's scenes and prefabs would hold, and sets
// the fields the Inspector would set. Used by the start program and by the tests.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The level the start builds: "Go to the lake for fishing.", then "Lets go to the tennis court.".</summary>
    public const int StartLevel = 28;

    /// <summary>A task of the start's level: a trigger the player walks into, at a place.</summary>
    public static QuestSystem.Task Task(string name, string text, Vector3 place, System.Type taskClass)
    {
        // Task builds one prefab per task. The prefab gets a Target child carrying taskClass and a
        // trigger box, a Marker child under Target, and a CamPosition1 child. taskClass must be a
        // Component type.
        GameObject prefab = Engine.Prefab(name);
        GameObject target = Child(prefab, "Target");
        target.transform.position = place;
        target.AddComponent(taskClass);
        var trigger = target.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        // The 2x2x2 box is centred on Target and reaches one unit each way. For the lake at
        // (0,0,10) it spans z 9 to 11, and x and y from -1 to 1.
        trigger.size = new Vector3(2, 2, 2);
        Child(target, "Marker");
        // This is a local position under the prefab, five up and five back from place, while
        // Target was placed by world position. The lake's (0,0,10) gives (0,5,5).
        Child(prefab, "CamPosition1").transform.localPosition = place + new Vector3(0, 5, -5);
        prefab.AddComponent<LevelTargets>().targets = new[] { target.transform };
        return new QuestSystem.Task { TaskPrefab = prefab, TaskText = text, CamPosition = new List<Transform>() };
    }

    /// <summary>The key each on-screen action button passes to MenuItemInteraction.OnButtonPress.</summary>
    static readonly Dictionary<ButtonType, string> ActionKeys = new Dictionary<ButtonType, string>
    {
        { ButtonType.PickupButton, "pickup" }, { ButtonType.UseButton, "use" }, { ButtonType.OpenButton, "open" },
        { ButtonType.AttackButton, "attack" }, { ButtonType.TalkButton, "talk" }, { ButtonType.HelpButton, "help" },
        { ButtonType.run, "Run" }, { ButtonType.ok, "OkButton" }, { ButtonType.Horn, "horn" }, { ButtonType.EnterInCar, "UseCar" },
    };

    /// <summary>Taps an on-screen button as a player would: only a shown, enabled one is pressed.</summary>
    public static bool Tap(string name)
    {
        // GameObject.Find returns only an object active in the hierarchy. A hidden button, or one
        // never made, gives false without any click.
        GameObject shown = GameObject.Find(name);
        return shown != null && shown.GetComponent<Button>() != null && Engine.Click(shown.GetComponent<Button>());
    }

    /// <summary>The start's level: go to the lake, then to the tennis court.</summary>
    public static QuestSystem.Task[] StartTasks()
    {
        // The array order is the order handed to the mission: the lake task at z 10 uses GoToTask,
        // and the tennis court task at z 20 uses LevelEndTigger.
        return new[]
        {
            Task("GoToLake", "Go to the lake for fishing.", new Vector3(0, 0, 10), typeof(GoToTask)),
            Task("GoToTennisCourt", "Lets go to the tennis court.", new Vector3(0, 0, 20), typeof(LevelEndTigger)),
        };
    }

    /// <summary>The persistent managers, as the first scene creates them.</summary>
    public static void Boot()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        var manager = sound.AddComponent<SoundManager>();
        // soundSource and loopSource are two more AudioSources, each on its own child, apart from
        // the one on SoundManager itself.
        manager.soundSource = Child(sound, "Sounds").AddComponent<AudioSource>();
        manager.loopSource = Child(sound, "Loop").AddComponent<AudioSource>();
        // clips gets exactly one blank entry per name of GameManager.SoundState, in the order
        // Enum.GetNames gives them, so clips[i] carries the i-th name.
        var names = System.Enum.GetNames(typeof(GameManager.SoundState));
        manager.clips = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Missing art: a blank clip named after its sound.
            manager.clips[i] = Engine.BlankClip(names[i]);
        }
        new GameObject("GAManager").AddComponent<GAManager>();
        new GameObject("AdsManager").AddComponent<AdsManager>();
    }

    /// <summary>Registers the gameplay scene with a mission of these tasks.</summary>
    public static void RegisterGameplay(params QuestSystem.Task[] tasks)
    {
        // MainMenu and Menu load as empty scenes. The Gameplay lambda captures tasks, so every
        // load builds the scene around the same Task objects and prefabs.
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("Menu", () => { });
        Engine.RegisterScene("Gameplay", () => Gameplay(tasks));
    }

    /// <summary>The gameplay scene: HUD, cameras, player prefab, and QuestSystem running the mission.</summary>
    public static void Gameplay(QuestSystem.Task[] tasks)
    {
        // The 200x1x200 box is centred at y -0.5, so its top face lies at y 0, the height of the
        // task places and the start position.
        var floor = new GameObject("Floor").AddComponent<BoxCollider>();
        floor.size = new Vector3(200, 1, 200);
        floor.transform.position = new Vector3(0, -0.5f, 0);

        var main = new GameObject("Main Camera") { tag = "MainCamera" };
        main.AddComponent<Camera>();
        main.AddComponent<ProtectFromWall>();
        main.AddComponent<SmoothFollow>();
        new GameObject("Camshow").AddComponent<Camera>();

        var ui = new GameObject("Canvas");
        ui.AddComponent<Canvas>();
        var menuBar = Child(ui, "MenuBar");
        menuBar.tag = "MenuBar";
        menuBar.AddComponent<CanvasGroup>();
        Child(menuBar, "MenuPanel");

        var refs = new GameObject("References").AddComponent<References>();
        refs.players = new GameObject[4];
        // The four players are named from PlayerTypes values 0 to 3 by ToString. A value with no
        // name in the enum would give its digits instead.
        for (int i = 0; i < refs.players.Length; i++) refs.players[i] = Player(((PlayerTypes)i).ToString());
        // This is the only start position, at the origin; startPositionIndex 0 in the mission
        // below points at it.
        var start = new GameObject("PlayerPosition0");
        refs.playerPositions = new[] { start.transform };
        refs.familyManager = new GameObject("FamilyManager");
        refs.mainCam = main;
        refs.GamePlayUI = Child(ui, "GamePlayUI");
        var menu = Child(ui, "MenuItemInteraction").AddComponent<MenuItemInteraction>();
        // There is one button per ButtonType name, stored at the index of its value, so the values
        // must run from 0 without gaps.
        refs.buttons = new GameObject[System.Enum.GetNames(typeof(ButtonType)).Length];
        for (int i = 0; i < refs.buttons.Length; i++)
        {
            // An action button is named after the key it passes to MenuItemInteraction.
            string key;
            // TryGetValue leaves key null for a type missing from ActionKeys, and such a button is
            // named after the enum value and gets no listener. For example, ButtonType.run becomes
            // an object named "Run" whose click calls OnButtonPress("Run").
            ActionKeys.TryGetValue((ButtonType)i, out key);
            refs.buttons[i] = Child(refs.GamePlayUI, key ?? ((ButtonType)i).ToString());
            refs.buttons[i].AddComponent<Image>();
            var button = refs.buttons[i].AddComponent<Button>();
            // key is declared inside the loop, so each lambda captures its own value rather than
            // the last one.
            if (key != null) button.onClick.AddListener(() => menu.OnButtonPress(key));
            // Every button starts hidden, so Tap cannot press it until something shows it. Only
            // the run button is shown again below.
            refs.buttons[i].SetActive(false);
        }
        refs.runButton = refs.buttons[(int)ButtonType.run];
        refs.runButton.SetActive(true);
        refs.CarEnterButton = refs.buttons[(int)ButtonType.EnterInCar];
        refs.dadCar = new GameObject("DadCar");
        refs.walkSprite = Engine.BlankSprite("walk");
        refs.runSprite = Engine.BlankSprite("run");
        refs.CT2 = Child(refs.GamePlayUI, "CT2");
        Child(refs.CT2, "Swipe").AddComponent<CanvasGroup>();
        Child(refs.GamePlayUI, "Ct1");
        refs.st = Child(refs.GamePlayUI, "TutorialSteps").AddComponent<StepTutorial>();
        refs.st.stepText = refs.st.gameObject.AddComponent<Text>();
        refs.miniMap = Child(refs.GamePlayUI, "MiniMap");
        refs.fadePanel = Child(ui, "Fade").AddComponent<CanvasGroup>();

        // The fields are set after AddComponent, and adding to an active object runs Awake and
        // OnEnable at once, so those see them still empty.
        var tutorial = new GameObject("TutorialManager").AddComponent<TutorialManager>();
        // Every public GameObject field of TutorialManager is filled by reflection with a hidden
        // Canvas child of the same name, so a new field of that type is covered here too. Dialog
        // is one of them, and it is shown again below with its Box child hidden.
        foreach (FieldInfo f in typeof(TutorialManager).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(tutorial, Hidden(Child(ui, f.Name)));
        Child(tutorial.Dialog, "Box").SetActive(false);
        tutorial.Dialog.SetActive(true);
        tutorial.Dialog_Text = tutorial.Dialog.AddComponent<Text>();

        var objective = Child(ui, "ObjectiveManager");
        objective.AddComponent<RectTransform>();
        var objectives = objective.AddComponent<ObjectiveManager>();
        objectives.Objective = Child(objective, "Objective");
        objectives.ObjectiveText = objectives.Objective.AddComponent<Text>();

        var direction = Child(ui, "DirectionArrow");
        direction.AddComponent<DirectionalArrowController>();
        Child(direction, "Arrow");
        var particles = new GameObject("PlayerParticleSystem").AddComponent<PlayerParticleSystem>();
        particles.LevelComplete = Hidden(Child(particles.gameObject, "LevelComplete"));

        var description = Engine.Prefab("MissionDescription");
        description.AddComponent<Canvas>();
        var writer = description.AddComponent<MissionTypeWriterController>();
        // levelPrintText goes through Set, which also reaches non-public fields, while closeButton
        // is assigned directly.
        Set(writer, "levelPrintText", description.AddComponent<Text>());
        writer.closeButton = Child(description, "Close");

        var quest = new GameObject("QuestSystem");
        // QuestSystem is added while its object is inactive. Its Awake and OnEnable therefore wait
        // for SetActive(true), after MissionDiscription and AllLevels are set.
        quest.SetActive(false);
        var system = quest.AddComponent<QuestSystem>();
        system.MissionDiscription = description;
        system.AllLevels = new[] { new QuestSystem.Mission { startPositionIndex = 0, current_player = PlayerTypes.Dad, LevelTask = tasks } };
        quest.SetActive(true);
    }

    /// <summary>The player prefab.</summary>
    public static GameObject Player(string name)
    {
        GameObject player = Engine.Prefab(name);
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<CharacterController>();
        var controller = player.AddComponent<PlayerController>();
        player.AddComponent<InteractionManager>();
        player.AddComponent<HandPosition>();
        player.AddComponent<CharacterIK>();
        controller.CamFollow = Child(player, "CameraFollow").transform;
        controller.CamFollow.localPosition = new Vector3(0, 1.5f, 0);
        Child(player, "CameraHit");
        controller.arrowMesh = Child(player, "ArrowMesh");
        return player;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the child's local position at zero, so it
    /// starts at its parent's position.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>Sets a private serialized field, as the Inspector does.</summary>
    public static void Set(object target, string field, object value)
    {
        // GetField finds public fields, inherited ones included, but not private fields of a base
        // class. A name it doesn't find gives null, and SetValue then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
