using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>J37 pets: PlayTask with ThrowBall and CatBallTask, PetSelect and SelectedPet, PetShowTask with
/// RingJump, FindDogTask, DogWalk.</summary>
public class J37PetTests : ErrandWorld
{
    /// <summary>An animal that walks on the NavMesh, with a solid body.</summary>
    static GameObject Animal(GameObject parent, string name, Vector3 place, float speed = 3)
    {
        GameObject animal = Scenes.Child(parent, name);
        animal.transform.position = place;
        animal.AddComponent<Animator>();
        animal.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        animal.AddComponent<NavMeshAgent>().speed = speed;
        return animal;
    }

    [Fact]
    public void TheBallPickedUpIsThrownAndTheCatBringsItBackOnce()
    {
        QuestSystem.Task task = Errand("PlayBall", out GameObject prefab);
        var play = prefab.AddComponent<PlayTask>();
        play.direction = Scenes.Child(prefab, "ThrowDirection").transform;
        PickableItemStats ball = Item(prefab, "ball", new Vector3(0, 0.5f, 3), true);
        var body = ball.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.drag = 2;
        var thrower = ball.gameObject.AddComponent<ThrowBall>();
        thrower.Force = 1;
        thrower.Direction = Scenes.Child(prefab, "Throw").transform;
        thrower.Direction.position = new Vector3(0, 2, 6);
        play.cat = Animal(prefab, "Cat", new Vector3(3, 0, 4));
        play.cat.AddComponent<CatBallTask>();
        play.boy = Animal(prefab, "Boy", new Vector3(-8, 0, 0), 1);
        play.boy.AddComponent<CatBallTask>();
        PlayErrand(task, StartTasks()[1]);
        PickUp(new Vector3(0, 0.5f, 3));
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(1);
        GameObject thrown = GameObject.Find("ball");
        Assert.Null(thrown.transform.parent);
        Assert.True(RunUntil(() => thrown.transform.parent == GameObject.Find("Cat").transform, 10));
        Assert.False(GameObject.Find("Boy").GetComponent<CatBallTask>().active);
        Assert.True(RunUntil(() => !GameObject.Find("Cat").GetComponent<CatBallTask>().active, 10));
        Assert.True(Vector3.Distance(GameObject.Find("Cat").transform.position, Player.transform.position) < 2);
        AdvancedOnce();
        Assert.Empty(Engine.Errors);
    }
}
