/*
 * Builds a two-hole mini-golf task in code and plays it with the Use button kept on screen. Golf
 * sets up the MiniGolf component and one GolfData per hole, and PlayGolf boots the gameplay scene
 * around it. Chip waits for the power meter to fall in a range, taps Use, checks that the chip
 * animation started, and sends HitGolfBall to the player. The theory plays either two strong
 * shots, one per hole, or three weak shots that all stay on the first hole, and checks the final
 * pot text, tries count and level log line.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Mini golf: Use chips the ball with the power the meter shows; potting every hole wins,
/// running out of tries on a hole loses.</summary>
public class MiniGolfTests : World
{
    /// <summary>Two holes side by side: each has its ball, spots for the player and the ball, and a cup ahead.</summary>
    static QuestSystem.Task Golf()
    {
        // The task is placed at z −30 and comes with a "Target" child that carries MiniGolf.
        QuestSystem.Task task = Scenes.Task("Golf", "Play mini golf.", new Vector3(0, 0, -30), typeof(MiniGolf));
        GameObject prefab = task.TaskPrefab;
        var golf = prefab.transform.Find("Target").GetComponent<MiniGolf>();
        golf.golfStick = Scenes.Child(prefab, "GolfStick");
        golf.tutorial = Scenes.Child(prefab, "Tutorial");
        golf.canvas = Scenes.Child(prefab, "GolfCanvas");
        // The canvas starts hidden, and Chip waits for the game to show it.
        golf.canvas.SetActive(false);
        golf.filler = Scenes.Child(golf.canvas, "Filler").AddComponent<Image>();
        golf.potTextOverlay = Scenes.Child(golf.canvas, "PotOverlay");
        golf.potText = golf.potTextOverlay.AddComponent<Text>();
        golf.potTextOverlay.SetActive(false);
        golf.triesRemainingText = Scenes.Child(golf.canvas, "Tries").AddComponent<Text>();
        golf.data = new MiniGolf.GolfData[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject hole = Scenes.Child(prefab, "Hole" + i);
            hole.transform.position = new Vector3(10 * i, 0, 0);
            // Holes sit 10 units apart on x, and each is hit with a forward force value of 4.
            var data = golf.data[i] = new MiniGolf.GolfData { forwardForceValue = 4 };
            data.golfBall = Scenes.Child(hole, "GolfBall");
            data.golfBall.transform.localPosition = new Vector3(0, 0.1f, 0);
            data.golfBall.AddComponent<SphereCollider>().radius = 0.1f;
            data.golfBall.AddComponent<Rigidbody>().drag = 1;
            data.ballPosition = Scenes.Child(hole, "BallPosition").transform;
            // The ball's position marker starts exactly where the ball does.
            data.ballPosition.localPosition = data.golfBall.transform.localPosition;
            data.playerPosition = Scenes.Child(hole, "PlayerPosition").transform;
            data.playerPosition.localPosition = new Vector3(-1.5f, 0, 0);
            // One transform serves as both the camera target and the ball target.
            data.camTarget = data.ballTarget = Scenes.Child(hole, "CamTarget").transform;
            GameObject cup = Scenes.Child(hole, "Cup");
            // The cup's box is centred at local z 4.5 and is 3 deep, so it spans z 3 to 6. A ball
            // that rolls past about z 3 enters it, and the test checks z > 2.5.
            cup.transform.localPosition = new Vector3(0, 0.5f, 4.5f);
            var box = cup.AddComponent<BoxCollider>();
            box.size = new Vector3(1, 1, 3);
            box.isTrigger = true;
            cup.AddComponent<GolfHole>();
        }
        return task;
    }

    /// <summary>The gameplay scene; the golf level's Use button stays on screen while the HUD is hidden.</summary>
    static void PlayGolf()
    {
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(new[] { Golf() });
            // The Use button is moved under Canvas without keeping its world position, so it stays
            // visible while the HUD is hidden.
            Object.FindObjectOfType<References>().buttons[(int)ButtonType.UseButton].transform.SetParent(GameObject.Find("Canvas").transform, false);
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }

    /// <summary>Waits for the meter, taps Use once it shows a power in the range, and sends the chip clip's hit.</summary>
    static void Chip(float low, float high)
    {
        MiniGolf golf = Object.FindObjectOfType<MiniGolf>();
        Assert.True(RunUntil(() => golf.canvas.activeSelf && GameObject.Find("use"), 10));
        Assert.True(RunUntil(() => golf.filler.fillAmount >= low && golf.filler.fillAmount <= high, 8));
        Assert.True(Scenes.Tap("use"));
        // Either the GolfChip trigger is still pending or the animator has already entered the
        // GolfChip state.
        Assert.True(Engine.AnimatorTriggerSet(Player.GetComponent<Animator>(), "GolfChip") || Engine.AnimatorState(Player.GetComponent<Animator>()) == "GolfChip");
        Player.SendMessage("HitGolfBall");
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PottingEveryHoleWinsAndThreeWeakShotsLose(bool strong)
    {
        PlayGolf();
        MiniGolf golf = Object.FindObjectOfType<MiniGolf>();
        Text pot = golf.potText;
        // A strong round is 2 shots, one per hole. A weak round is 3 shots, all on hole 0.
        for (int shot = 0; shot < (strong ? 2 : 3); shot++)
        {
            // Strong shots wait for a fill between 0.35 and 0.6, weak ones for a fill between 0
            // and 0.25.
            Chip(strong ? 0.35f : 0, strong ? 0.6f : 0.25f);
            GameObject ball = golf.data[strong ? shot : 0].golfBall;
            Assert.True(RunUntil(() => pot.gameObject.activeSelf, 8));
            Assert.Equal(strong, ball.transform.localPosition.z > 2.5f);
            // After a pot the overlay mentions SHOT or INVINCIBLE; after a weak shot it mentions
            // neither.
            Assert.Equal(strong, pot.text.Contains("SHOT") || pot.text.Contains("INVINCIBLE"));
            Assert.True(RunUntil(() => !pot.gameObject.activeSelf, 3));
        }
        Assert.True(RunUntil(() => Engine.Log.Exists(l => l.StartsWith("Level 29 ")), 8));
        Assert.Contains(strong ? "Level 29 complete" : "Level 29 failed", Engine.Log);
        Assert.Equal(strong ? "YOU ARE INVINCIBLE!" : "Better luck next time!", pot.text);
        // After winning, the tries left read 3; after three weak shots they read 0.
        Assert.Equal("Tries Remaining : " + (strong ? 3 : 0), golf.triesRemainingText.text);
    }
}
