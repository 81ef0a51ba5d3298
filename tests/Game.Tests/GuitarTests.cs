/*
 * Builds a guitar task with GuitarHeroGame and a Timer on its Target, then plays it three ways
 * until a "Level 29" result is logged. The build adds three trigger blockers, a kinematic cord
 * prefab with hidden colour children, a destroy effect, and a UI with score, tutorial and Back. In
 * the winning row, HoldNextLane is called each 1/30 s step to hold the string of the cord nearest
 * the blockers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Guitar: cords slide down three lanes; holding a lane's string raises its blocker, which
/// scores the cord. 30 hits when the Timer runs out win; fewer, or Back, lose.</summary>
public class GuitarTests : World
{
    static QuestSystem.Task Guitar()
    {
        // The task's target stands at z 40, where the guitar base is placed too.
        QuestSystem.Task task = Scenes.Task("Guitar", "Play the guitar.", new Vector3(0, 0, 40), typeof(GuitarHeroGame));
        GameObject game = task.TaskPrefab.transform.Find("Target").gameObject;
        var guitar = game.GetComponent<GuitarHeroGame>();
        game.AddComponent<Timer>();
        guitar.completeGame = Scenes.Child(task.TaskPrefab, "CompleteGame");
        guitar.completeGame.SetActive(false);
        guitar.guitarBase = Scenes.Child(guitar.completeGame, "GuitarBase");
        guitar.guitarBase.transform.position = new Vector3(0, 0, 40);
        Transform[] blockers = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            blockers[i] = Scenes.Child(guitar.guitarBase, "Blocker" + i).transform;
            var box = blockers[i].gameObject.AddComponent<BoxCollider>();
            // A blocker stands on its base: flattened it stays under the cords, raised it meets them.
            box.center = new Vector3(0, 0.5f, 0);
            box.isTrigger = true;
        }
        guitar.leftBlocker = blockers[0];
        guitar.midBlocker = blockers[1];
        guitar.rightBlocker = blockers[2];
        guitar.cord = Engine.Prefab("Cord");
        guitar.cord.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        guitar.cord.AddComponent<GuitarCord>();
        // In Unity a trigger fires only when one of the pair has a Rigidbody. Making it kinematic
        // keeps physics from moving the cord.
        guitar.cord.AddComponent<Rigidbody>().isKinematic = true;
        // The colour children start hidden.
        foreach (string colour in new[] { "Red", "Green", "Blue" }) Scenes.Child(guitar.cord, colour).SetActive(false);
        guitar.cordDestroyEffect = Engine.Prefab("CordEffect");
        GameObject ui = Scenes.Child(task.TaskPrefab, "GuitarUI");
        guitar.canvasGroup = ui.AddComponent<CanvasGroup>();
        guitar.scoreText = Scenes.Child(ui, "Score").AddComponent<Text>();
        guitar.tutorial = Scenes.Child(ui, "Tutorial");
        // Back calls OnBackBtnClick, which the third row taps.
        Scenes.Child(ui, "Back").AddComponent<Button>().onClick.AddListener(guitar.OnBackBtnClick);
        return task;
    }

    /// <summary>Holds the string of the lane whose cord comes next to the blockers.</summary>
    static void HoldNextLane()
    {
        // Only cords below local z 4.4 count. The one with the largest z among them is taken as
        // the next to arrive.
        GuitarCord next = Object.FindObjectsOfType<GuitarCord>().Where(c => c.transform.localPosition.z < 4.4f)
            .OrderByDescending(c => c.transform.localPosition.z).FirstOrDefault();
        float x = next ? next.transform.localPosition.x : 0;
        // Lanes go by x: above 1 is left, between -1 and 1 is middle, below -1 is right. A cord at
        // x 2 holds LeftString only, and with no cord all three are released.
        Engine.SetButton("LeftString", next && x > 1);
        Engine.SetButton("MiddleString", next && x > -1 && x < 1);
        Engine.SetButton("RightString", next && x < -1);
    }

    /// <summary>0: every cord hit; 1: no string held; 2: Back once the game shows.</summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void ThirtyHitsWhenTheTimerRunsOutWinAndFewerOrBackLose(int play)
    {
        Play(Guitar());
        Assert.True(RunUntil(() => GameObject.Find("CompleteGame") != null, 5));
        // The player's arrow must stay hidden while the game shows.
        Assert.False(Player.GetComponent<PlayerController>().arrowMesh.activeSelf);
        if (play == 2) Assert.True(Scenes.Tap("Back"));
        // Only row 0 plays, for 69 seconds at 30 steps a second.
        for (float t = 0; t < 69 && play == 0; t += 1f / 30f)
        {
            HoldNextLane();
            Engine.Step(1f / 30f);
        }
        Text score = GameObject.Find("Score").GetComponent<Text>();
        // Back should end the game quickly, so that row waits 5 seconds; the other rows wait up to
        // 80 to let the Timer run out.
        Assert.True(RunUntil(() => Engine.Log.Exists(l => l.StartsWith("Level 29 ")), play == 2 ? 5 : 80));
        Assert.Contains(play == 0 ? "Level 29 complete" : "Level 29 failed", Engine.Log);
        // The score is parsed from the eighth character on, and checked only in the winning row.
        // The score text is the failure message.
        Assert.True(play != 0 || int.Parse(score.text.Substring(7)) >= 30, score.text);
        Assert.Null(GameObject.Find("CompleteGame"));
    }
}
