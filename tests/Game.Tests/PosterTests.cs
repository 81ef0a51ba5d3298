/*
 * Builds a three-wall poster errand and plays it from start to finish. The player asks at the
 * middle wall and picks up the poster. At each wall the test sends the two clip events by hand and
 * checks that a copy of the poster lands there. Posters links each wall spot to the other two
 * through drop1 and drop2, so the walls form a ring. After the last wall the test expects the task
 * to complete exactly once.
 */
using UnityEngine;
using Xunit;

/// <summary>Posters: PostTask, with HandPosition's StickPoster and EndPoster clip events.</summary>
public class PosterTests : ErrandWorld
{
    static readonly Vector3[] Walls = { new Vector3(-4, 0, 7), new Vector3(0, 0, 9), new Vector3(4, 0, 7) };

    /// <summary>The poster to carry and three spots on the walls, each knowing the other two.</summary>
    static QuestSystem.Task Posters()
    {
        QuestSystem.Task task = Errand("Posters", out GameObject prefab);
        GameObject poster = Spot(prefab, "Poster", new Vector3(0, 0.5f, 3), "PickupItem", 1);
        var spots = new PostTask[3];
        for (int i = 0; i < 3; i++)
        {
            spots[i] = Spot(prefab, "Wall" + i, Walls[i]).AddComponent<PostTask>();
            spots[i].poster = poster;
            spots[i].glow = Scenes.Child(spots[i].gameObject, "glow" + i);
            spots[i].finalposition = Scenes.Child(spots[i].gameObject, "Stand").transform;
            spots[i].finalposition.localPosition = new Vector3(0, 0, -0.5f);
        }
        for (int i = 0; i < 3; i++)
        {
            // The modulo wraps round: wall 2 gets walls 0 and 1, so every spot points at the other
            // two and never at itself.
            spots[i].drop1 = spots[(i + 1) % 3];
            spots[i].drop2 = spots[(i + 2) % 3];
        }
        return task;
    }

    [Fact]
    public void ThePosterStuckOnAllThreeWallsCompletesTheTaskOnce()
    {
        PlayErrand(Posters(), StartTasks()[1]);
        Use(Walls[1]);
        Assert.Equal("Bring poster from your house.", Dialog);
        Assert.Equal("UseItem", GameObject.Find("Wall1").tag);
        PickUp(new Vector3(0, 0.5f, 3));
        Assert.True(Player.GetComponent<HandPosition>().Grabed);
        for (int i = 0; i < 3; i++)
        {
            Use(Walls[i]);
            Assert.False(GameObject.Find("glow" + i));
            // The events go in clip order, stick before end, and the copy is then expected as the
            // wall's third child, after its glow and Stand children.
            Player.SendMessage("StickPoster");
            Player.SendMessage("EndPoster");
            Assert.Equal("Poster(Clone)", GameObject.Find("Wall" + i).transform.GetChild(2).name);
        }
        // A short run lets the carried poster go away before the test checks that it is gone and
        // that the gameplay UI has not yet come back.
        Engine.Run(0.1f);
        Assert.False(GameObject.Find("Poster"));
        Assert.False(GameObject.Find("GamePlayUI"));
        AdvancedOnce();
        Assert.True(GameObject.Find("GamePlayUI"));
        Assert.Empty(Engine.Errors);
    }
}
