/*
 * Pet and animal errands, each assembled on an ErrandWorld prefab and played until the quest moves
 * on exactly once. Animal gives a creature an Animator, a half-metre box collider, a NavMeshAgent
 * of the given speed and a kinematic Rigidbody. It can then move by navigation and still raise
 * trigger messages. The tests cover a ball thrown for the cat, a pet chosen on a canvas and shown
 * in the next task, the dog running rings at a show, the dog finding meat, walking the dog, and
 * feeding.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Pets: PlayTask with ThrowBall and CatBallTask, PetSelect and SelectedPet, PetShowTask with
/// RingJump, FindDogTask, DogWalk.</summary>
public class PetTests : ErrandWorld
{
    /// <summary>An animal that walks on the NavMesh, with a kinematic body.</summary>
    static GameObject Animal(GameObject parent, string name, Vector3 place, float speed = 3)
    {
        GameObject animal = Scenes.Child(parent, name);
        animal.transform.position = place;
        animal.AddComponent<Animator>();
        animal.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        animal.AddComponent<NavMeshAgent>().speed = speed;
        animal.AddComponent<Rigidbody>().isKinematic = true;
        return animal;
    }

    [Fact]
    public void TheBallPickedUpIsThrownAndTheCatBringsItBackOnce()
    {
        QuestSystem.Task task = Errand("PlayBall", out GameObject prefab);
        var play = prefab.AddComponent<PlayTask>();
        play.direction = Scenes.Child(prefab, "ThrowDirection").transform;
        PickableItemStats ball = Item(prefab, "ball", new Vector3(6, 0.5f, 3), true);
        var body = ball.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.drag = 2;
        var thrower = ball.gameObject.AddComponent<ThrowBall>();
        thrower.Force = 1;
        thrower.Direction = Scenes.Child(prefab, "Throw").transform;
        // The throw target sits at x 6, the ball's own x, so the range check below allows 0.6
        // either side of it.
        thrower.Direction.position = new Vector3(6, 2, 6);
        play.cat = Animal(prefab, "Cat", new Vector3(3, 0, 4));
        play.cat.AddComponent<CatBallTask>();
        // The boy also has a CatBallTask but stands far off at speed 1. The test expects his to
        // stay inactive, so only the cat fetches.
        play.boy = Animal(prefab, "Boy", new Vector3(-8, 0, 0), 1);
        play.boy.AddComponent<CatBallTask>();
        PlayErrand(task, StartTasks()[1]);
        PickUp(new Vector3(6, 0.5f, 3));
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(1);
        GameObject thrown = GameObject.Find("ball");
        Assert.Null(thrown.transform.parent);
        // Off the world's origin the ball still flies ahead, toward its target (x 6), not sideways.
        Assert.InRange(thrown.transform.position.x, 5.4f, 6.6f);
        Assert.True(RunUntil(() => thrown.transform.parent == GameObject.Find("Cat").transform, 10));
        Assert.False(GameObject.Find("Boy").GetComponent<CatBallTask>().active);
        Assert.True(RunUntil(() => !GameObject.Find("Cat").GetComponent<CatBallTask>().active, 10));
        // Once its task goes inactive, the cat must have brought the ball back to within 2 of the
        // player.
        Assert.True(Vector3.Distance(GameObject.Find("Cat").transform.position, Player.transform.position) < 2);
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Index order matters: the SelectedPet pref value 1 stands for Cat.
    /// </summary>
    static readonly string[] Pets = { "Dog", "Cat", "Rabbit" };

    /// <summary>Pets shown one at a time, as children of the object.</summary>
    static GameObject[] PetModels(GameObject parent)
    {
        var pets = new GameObject[3];
        // Every model starts inactive, so whatever is active later was turned on by the code under
        // test.
        for (int i = 0; i < 3; i++) (pets[i] = Scenes.Child(parent, Pets[i])).SetActive(false);
        return pets;
    }

    [Fact]
    public void ThePetChosenAndConfirmedIsSavedAndShownInTheNextTask()
    {
        QuestSystem.Task task = Errand("PetSelect", out GameObject prefab);
        var select = prefab.AddComponent<PetSelect>();
        select.petCam = Scenes.Child(prefab, "PetCam");
        GameObject canvas = Scenes.Child(prefab, "PetCanvas");
        canvas.AddComponent<Canvas>();
        select.canvasGroup = canvas.AddComponent<CanvasGroup>();
        select.canvasGroup.blocksRaycasts = false;
        select.pets = PetModels(prefab);
        select.selectionSprite = new GameObject[3];
        // Indices 0 to 2 make the three pick buttons, and index 3 makes the Confirm button.
        for (int i = 0; i < 4; i++)
        {
            // A copy of the loop variable gives each listener its own index. Capturing i itself
            // would leave every button with the final value.
            int pet = i;
            GameObject button = Scenes.Child(canvas, i < 3 ? "Pick" + Pets[i] : "Confirm");
            button.AddComponent<Image>();
            button.AddComponent<Button>().onClick.AddListener(() =>
            {
                // The live PetSelect is looked up at tap time instead of using select, which is
                // the component on the prefab.
                if (pet < 3) Object.FindObjectOfType<PetSelect>().SelectPet(pet);
                else Object.FindObjectOfType<PetSelect>().ConformPet();
            });
            if (i < 3) (select.selectionSprite[i] = Scenes.Child(button, "Selected")).SetActive(false);
        }
        QuestSystem.Task next = StartTasks()[1];
        next.TaskPrefab.AddComponent<SelectedPet>().pets = PetModels(next.TaskPrefab);
        PlayErrand(refs =>
        {
            // The Pause child under MenuBar is created in setup. It is expected to be present
            // again after the pet is confirmed.
            Scenes.Child(GameObject.FindWithTag("MenuBar"), "Pause");
            refs.players[0].GetComponent<PlayerController>().arrowMesh = Scenes.Child(refs.players[0], "ArrowMesh");
        }, task, next);
        Assert.False(Camera.main.enabled);
        // The canvas starts with blocksRaycasts off, so the first tap fails. After 4 s the same
        // tap is expected to work and swap Dog for Cat.
        Assert.False(Scenes.Tap("PickCat"));
        Assert.True(GameObject.Find("Dog"));
        Engine.Run(4);
        Assert.True(Scenes.Tap("PickCat"));
        Assert.False(GameObject.Find("Dog"));
        Assert.True(GameObject.Find("Cat"));
        Assert.True(Scenes.Tap("Confirm"));
        AdvancedOnce();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedPet"));
        Assert.True(Camera.main.enabled);
        Assert.True(GameObject.Find("Pause"));
        // The Cat now found belongs to the next task's clone, showing SelectedPet displayed the
        // saved choice there.
        Assert.Equal("GoToTennisCourt(Clone)", GameObject.Find("Cat").transform.parent.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AtTheDogShowTheDogRunsThroughTheRingsAndTheLastOneCompletesTheTaskOnce()
    {
        QuestSystem.Task task = Errand("DogShow", out GameObject prefab);
        var show = Spot(prefab, "ShowSpot", new Vector3(0, 0, 5), "Untagged").AddComponent<PetShowTask>();
        show.Dog = Animal(prefab, "Dog", new Vector3(-5, 0, 0));
        show.Dog.AddComponent<DogWalk>();
        show.DogPos = Scenes.Child(prefab, "DogPos").transform;
        // DogPos is set locally to the prefab and DogEnd in world space, at (3, 0, 16), beyond
        // both rings.
        show.DogPos.localPosition = new Vector3(3, 0, 8);
        show.DogEnd = Scenes.Child(prefab, "DogEnd").transform;
        show.DogEnd.position = new Vector3(3, 0, 16);
        show.David = Scenes.Child(prefab, "David");
        show.DogCamNew = Scenes.Child(prefab, "DogCam").transform;
        // The rings stand at z 11 and z 14. Each refers back to the show and the dog.
        foreach (var (name, z) in new[] { ("Ring1", 11f), ("RingEnd", 14f) })
        {
            var ring = Spot(prefab, name, new Vector3(3, 0, z), "Untagged", 1).AddComponent<RingJump>();
            ring.Dog = show.Dog;
            ring.pet = show;
        }
        show.ring1 = prefab.transform.Find("Ring1");
        PlayErrand(task, StartTasks()[1]);
        Assert.True(WalkTo(new Vector3(0, 0, 5), 1));
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        // David is expected to be placed at (0, 0, 6), one unit past the show spot.
        Assert.Equal(new Vector3(0, 0, 6), GameObject.Find("David").transform.position);
        Assert.Same(GameObject.Find("DogCam").transform, Camera.main.GetComponent<SmoothFollow>().target);
        Animator dog = GameObject.Find("Dog").GetComponent<Animator>();
        Assert.True(RunUntil(() => Engine.AnimatorState(dog) == "dogJump", 10));
        // The jump is expected before z 13, which means at the first ring (z 11) rather than the
        // end ring (z 14).
        Assert.True(GameObject.Find("Dog").transform.position.z < 13);
        AdvancedOnce();
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheDogFoundAtTheMeatWithThePlayerNearCompletesTheTaskOnce()
    {
        QuestSystem.Task task = Errand("FindDog", out GameObject prefab);
        var find = Scenes.Child(prefab, "MeatPlace").AddComponent<FindDogTask>();
        find.transform.position = new Vector3(0, 0, 9);
        find.meat = find.transform;
        // The dog starts 8 units to the side of the meat at (0, 0, 9) and walks slowly at 0.5.
        find.Dog = Animal(prefab, "Dog", new Vector3(-8, 0, 9), 0.5f);
        PlayErrand(task, StartTasks()[1]);
        Assert.True(WalkTo(new Vector3(0, 0, 6)));
        Engine.Run(2);
        // Two seconds after the player arrives near the meat, the player is still free. The task
        // takes hold of the player only later, with the dog within 2 of the meat.
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Assert.True(RunUntil(() => Player.GetComponent<PlayerController>().isBusy, 10));
        Assert.True(Vector3.Distance(GameObject.Find("Dog").transform.position, find.transform.position) < 2);
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheDogUsedWalksWithThePlayerAndAfterTheWalkTheEndIsOpened()
    {
        QuestSystem.Task task = Errand("DogWalk", out GameObject prefab);
        GameObject dog = Spot(prefab, "Dog", new Vector3(0, 0, 5));
        dog.AddComponent<Animator>();
        dog.AddComponent<NavMeshAgent>().speed = 1.5f;
        dog.AddComponent<Rigidbody>().isKinematic = true;
        var walk = dog.AddComponent<DogWalk>();
        walk.glow = Scenes.Child(dog, "Ring");
        walk.endTrigger = Spot(prefab, "WalkEnd", new Vector3(0, 0, 12), "Untagged");
        walk.endTrigger.AddComponent<GoToTask>();
        Scenes.Child(walk.endTrigger, "Marker");
        walk.endTrigger.SetActive(false);
        // DogFollowPoint sits one unit right of and one behind the player, and the dog is expected
        // to settle within 0.5 of it.
        PlayErrand(refs => Scenes.Child(refs.players[0], "DogFollowPoint").transform.localPosition = new Vector3(1, 0, -1), task, StartTasks()[1]);
        Use(new Vector3(0, 0, 5));
        // Using the dog clears its tag and hides its Ring glow.
        Assert.Equal("Untagged", GameObject.Find("Dog").tag);
        Assert.False(GameObject.Find("Ring"));
        Assert.True(WalkTo(new Vector3(-4, 0, 8)));
        Engine.Run(3);
        Vector3 follow = Player.transform.Find("DogFollowPoint").position;
        Assert.True(Vector3.Distance(GameObject.Find("Dog").transform.position, follow) < 0.5f);
        // The end trigger stays hidden early in the walk. Only after 12 s more does walking to z
        // 12 move the quest on.
        Assert.False(GameObject.Find("WalkEnd"));
        Engine.Run(12);
        Assert.True(WalkTo(new Vector3(0, 0, 12)));
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A button on the task's canvas, its onClick set to the task's method as in the Inspector.</summary>
    static void TaskButton(GameObject prefab, string name, UnityEngine.Events.UnityAction tap)
    {
        // The canvas is named after the button, and the button carries the bare name that
        // Scenes.Tap uses.
        GameObject canvas = Scenes.Child(prefab, name + "Canvas");
        canvas.AddComponent<Canvas>();
        Scenes.Child(canvas, name).AddComponent<Button>().onClick.AddListener(tap);
    }

    /// <summary>The dog food carried and put in the bowl (DogFoodTask), then one random animal of the
    /// next task fed twice (FeedRandomAnimal, FeedTask): each task completes once.</summary>
    [Fact]
    public void TheFoodPutInTheBowlAndARandomAnimalFedEachCompleteTheirTaskOnce()
    {
        QuestSystem.Task food = Errand("DogFood", out GameObject prefab);
        Item(prefab, "DogFood", new Vector3(0, 0.5f, 3));
        var bowl = Scenes.Child(prefab, "Bowl").AddComponent<DogFoodTask>();
        Scenes.Child(bowl.gameObject, "FoodInBowl").SetActive(false);
        bowl.dog = Animal(prefab, "SheepDog", new Vector3(2, 0, 5));
        TaskButton(prefab, "PutFood", () => Object.FindObjectOfType<DogFoodTask>().PutFood());
        QuestSystem.Task feed = Errand("Feed", out GameObject farm);
        farm.AddComponent<FeedTask>();
        farm.AddComponent<FeedRandomAnimal>().Animals = PetModels(farm);
        TaskButton(farm, "Feed", () => Object.FindObjectOfType<FeedTask>().Feed());
        PlayErrand(food, feed, StartTasks()[1]);
        PickUp(new Vector3(0, 0.5f, 3));
        GameObject held = GameObject.Find("DogFood");
        Assert.True(Scenes.Tap("PutFood"));
        // Putting the food hides the carried item, shows FoodInBowl and sets the sheepdog's dogEat
        // parameter.
        Assert.False(held.activeSelf);
        Assert.True(GameObject.Find("FoodInBowl"));
        Assert.Equal(true, Engine.AnimatorParameter(GameObject.Find("SheepDog").GetComponent<Animator>(), "dogEat"));
        Assert.True(RunUntil(() => CurrentTask == "Feed(Clone)", 10));
        // FeedRandomAnimal must leave exactly one of the three models active.
        Assert.Single(Pets, pet => GameObject.Find(pet));
        // Two Feed taps are needed before the single advance.
        Assert.True(Scenes.Tap("Feed"));
        Assert.True(Scenes.Tap("Feed"));
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }
}
