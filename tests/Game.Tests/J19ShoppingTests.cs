using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>J19 shopping trip.</summary>
public class J19ShoppingTests : World
{
    static GameObject Thing(GameObject prefab, string name, string tag, float z, bool on = true)
    {
        GameObject thing = Scenes.Child(prefab, name);
        thing.tag = tag;
        thing.transform.position = new Vector3(0, 0.5f, z);
        thing.AddComponent<BoxCollider>().isTrigger = true;
        thing.GetComponent<BoxCollider>().enabled = on;
        return thing;
    }

    /// <summary>Walks on until this button shows and taps it.</summary>
    static void WalkAndTap(string button)
    {
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Scenes.Tap(button), 20));
        Engine.SetAxis("Vertical", 0);
    }

    [Fact]
    public void AskedToShopDadWaitsForTheTvToGoOffThenFollows()
    {
        QuestSystem.Task task = Scenes.Task("ShoppingTrip", "Go shopping with Dad.", new Vector3(0, 0, 40), typeof(AudioSource));
        GameObject prefab = task.TaskPrefab;
        var tv = Scenes.Child(prefab, "TV").AddComponent<TvTask>();
        tv.gameObject.AddComponent<AudioSource>();
        tv.TvImage = Scenes.Child(tv.gameObject, "Screen");
        tv.TvImage.SetActive(false);
        GameObject dad = Scenes.Child(prefab, "Dad");
        dad.transform.position = new Vector3(4, 0, 0);
        dad.AddComponent<Animator>();
        dad.AddComponent<NavMeshAgent>().enabled = false;
        dad.AddComponent<NPCFollow>();
        var shopping = Thing(prefab, "ShoppingList", "UseItem", 3).AddComponent<ShoppingTask>();
        shopping.Dad = dad;
        shopping.tvSwitch = Thing(prefab, "TvSwitch", "UseItem", 7, false);
        shopping.tvSwitch.AddComponent<TvSwitch>();
        shopping.pos1 = Thing(prefab, "pos1", "Untagged", 3);
        shopping.pos2 = Thing(prefab, "pos2", "Untagged", 9);
        shopping.pos1.transform.position = new Vector3(4, 0, 3);
        shopping.pos2.transform.position = new Vector3(4, 0, 9);
        shopping.pos1.SetActive(false);
        shopping.pos2.SetActive(false);
        Play(task, StartTasks()[1]);
        dad = GameObject.Find("Dad");
        GameObject screen = Object.FindObjectOfType<TvTask>().TvImage;
        Assert.True(screen.activeSelf);

        WalkAndTap("use");
        Engine.Run(3);
        Assert.Equal(new Vector3(4, 0, 3), dad.transform.position);
        WalkAndTap("use");
        Assert.True(RunUntil(() => Vector3.Distance(dad.transform.position, new Vector3(4, 0, 9)) < 0.3f, 6));
        Assert.False(screen.activeSelf);
        Engine.Run(6);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(4);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(2);
        Assert.True(Vector3.Distance(Player.transform.position, dad.transform.position) < 1.5f);
        Assert.Empty(Engine.Errors);
    }
}
