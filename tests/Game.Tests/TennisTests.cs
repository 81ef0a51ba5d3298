/*
 * Drives the tennis mini-game from start to result, and also the quest step in which Mom agrees to
 * play. Court builds a tennis task whose Target child carries the TennisGameManager. It assigns
 * every reference the manager uses before Play loads the scene: two TennisPlayController
 * characters, a BallLauncher owning the ball's Rigidbody, out-of-court triggers and the match UI.
 * PlayMatch steps the game at 30 frames per second, optionally pressing Attack, until the restart
 * panel appears, and returns the result line with both scores. The last test covers MomFollow:
 * using Mom plays her two lines and then switches following on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Tennis: Start counts down and Mom serves; a ball that gets past a side scores for the
/// other; six points with a lead of two end the match, and Continue reports it.</summary>
public class TennisTests : World
{
    /// <summary>A character on its mark of the court, with its hitting box.</summary>
    static TennisPlayController Character(GameObject prefab, string name, float z, float width, bool human, BallLauncher launcher)
    {
        GameObject body = Scenes.Child(prefab, name);
        // Both characters stand on the x = 81 centre line, and z picks the side: Mom at -49.5 and
        // the player's character at -61.5, 12 apart.
        body.transform.position = new Vector3(81, 0, z);
        body.AddComponent<Animator>();
        var box = body.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.5f, 0);
        // Mom gets width 1 and the player's character width 6, so the human hitting box covers x
        // 78 to 84, wider than the ClampRange values 79 to 83.
        box.size = new Vector3(width, 1, 2);
        box.isTrigger = true;
        var player = body.AddComponent<TennisPlayController>();
        player.PlayerControl = human;
        player.ClampRange = new Vector2(79, 83);
        player.ballLauncher = launcher;
        player.targetStartPosition = Scenes.Child(prefab, name + "Mark").transform;
        // The start mark coincides with the body's starting position.
        player.targetStartPosition.position = body.transform.position;
        player.BallStartPosition = Scenes.Child(prefab, name + "Serve").transform;
        // The serve point sits 1.5 toward the opponent and 1 up: z = -60 for the player's
        // character and -51 for Mom.
        player.BallStartPosition.position = new Vector3(81, 1, z + (human ? 1.5f : -1.5f));
        return player;
    }

    static Button UiButton(GameObject parent, string name, UnityEngine.Events.UnityAction tap)
    {
        var button = Scenes.Child(parent, name).AddComponent<Button>();
        // The listener is the manager method itself, so tapping the button calls StartGamePlay,
        // RestartGame or Continue directly.
        button.onClick.AddListener(tap);
        return button;
    }

    /// <summary>The court: Mom at the far mark, the player's character at the near one, the ball, the
    /// launcher, the out-of-court triggers behind each side, and the match UI on its own canvas.</summary>
    static QuestSystem.Task Court()
    {
        // The task is placed at (81, 0, -90), and its prefab has a Target child holding the
        // TennisGameManager, which is fetched below.
        QuestSystem.Task task = Scenes.Task("Tennis", "Play tennis with Mom.", new Vector3(81, 0, -90), typeof(TennisGameManager));
        GameObject prefab = task.TaskPrefab;
        var manager = prefab.transform.Find("Target").GetComponent<TennisGameManager>();
        Scenes.Child(prefab, "iTSManager").AddComponent<ITSCarSpawnerController>();
        manager.PlayerPosition = Scenes.Child(prefab, "PlayerPosition").transform;
        // ContinueReportsTheLastMatch expects the player to stand exactly on this point after
        // Play.
        manager.PlayerPosition.position = new Vector3(75, 0, -70);
        GameObject ball = Scenes.Child(prefab, "TennisBall");
        ball.AddComponent<SphereCollider>().radius = 0.25f;
        var launcher = Scenes.Child(prefab, "Launcher").AddComponent<BallLauncher>();
        launcher.ball = ball.AddComponent<Rigidbody>();
        launcher.target = Scenes.Child(prefab, "BallTarget").transform;
        // Both sides share the gravity values -18, -20 and -22. PlayMatch checks that the ball's
        // highest point stays between 1.5 and 2.55.
        launcher.npcGravityRange = launcher.playerGravityRange = new Vector3(-18, -20, -22);
        launcher.tennisGameManager = manager;
        manager.launcher = launcher;
        manager.NPC_Controller = Character(prefab, "Mom", -49.5f, 1, false, launcher);
        manager.Player_Controller = Character(prefab, "Dad", -61.5f, 6, true, launcher);
        manager.NPC_Controller.OtherPlayer = manager.Player_Controller;
        manager.Player_Controller.OtherPlayer = manager.NPC_Controller;
        // The out triggers at z = -66 and -45 lie 4.5 behind the player's character and Mom
        // respectively. Each is 40 wide and 4 tall and is wired to the manager through
        // TennisBoundryDetection.
        foreach (float z in new[] { -66f, -45f })
        {
            GameObject wall = Scenes.Child(prefab, "Out" + z);
            wall.transform.position = new Vector3(81, 1, z);
            var box = wall.AddComponent<BoxCollider>();
            box.size = new Vector3(40, 4, 2);
            box.isTrigger = true;
            wall.AddComponent<TennisBoundryDetection>().manager = manager;
        }
        manager.tennisUI = Scenes.Child(prefab, "TennisUI");
        manager.tennisUI.AddComponent<Canvas>();
        manager.StartPanel = Scenes.Child(manager.tennisUI, "StartPanel");
        UiButton(manager.StartPanel, "Start", manager.StartGamePlay);
        manager.PlayUI = Scenes.Child(manager.tennisUI, "PlayUI");
        manager.ReStartPanel = Scenes.Child(manager.tennisUI, "ReStartPanel");
        manager.WinnerNext = manager.ReStartPanel.AddComponent<Text>();
        UiButton(manager.ReStartPanel, "Restart", manager.RestartGame);
        UiButton(manager.ReStartPanel, "Continue", manager.Continue);
        // The restart panel starts hidden. PlayMatch treats it becoming active as the end of the
        // match, and its Text, WinnerNext, carries the result line.
        manager.ReStartPanel.SetActive(false);
        manager.countText = Scenes.Child(manager.tennisUI, "Count").AddComponent<Text>();
        manager.PlayerScore_Text = Scenes.Child(manager.tennisUI, "PlayerScore").AddComponent<Text>();
        manager.NPCScore_Text = Scenes.Child(manager.tennisUI, "MomScore").AddComponent<Text>();
        return task;
    }

    /// <summary>Plays points until the match ends, swinging at every ball that comes near or never.</summary>
    static string PlayMatch(bool swing)
    {
        TennisGameManager manager = Object.FindObjectOfType<TennisGameManager>();
        GameObject end = manager.ReStartPanel;
        float peak = 0;
        // At most 30 * 150 = 4500 steps of 1/30 s, that is 150 s of game time, before the end
        // assertion fails.
        for (int i = 0; i < 30 * 150 && !end.activeSelf; i++)
        {
            // Attack is held only on even frames, so it is released and pressed again every other
            // step. It is pressed only while the ball is past z = -56, on the player's side of the
            // midpoint -55.5 between the two marks.
            Engine.SetButton("Attack", swing && i % 2 == 0 && manager.launcher.ball.position.z < -56);
            Engine.Step(1f / 30f);
            peak = Mathf.Max(peak, manager.launcher.ball.position.y);
        }
        Assert.True(end.activeSelf);
        Assert.InRange(peak, 1.5f, 2.55f);
        // Builds a line such as "You Win 6-2" from the panel text and the two score labels.
        return end.GetComponent<Text>().text + " " + GameObject.Find("PlayerScore").GetComponent<Text>().text + "-" + GameObject.Find("MomScore").GetComponent<Text>().text;
    }

    /// <summary>A won match is reported as a win; a match lost after Restart is reported as a loss.</summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ContinueReportsTheLastMatch(bool restart)
    {
        Play(Court());
        Assert.Equal(new Vector3(75, 0, -70), Player.transform.position);
        Assert.True(Scenes.Tap("Start"));
        // Start begins a countdown at 3 and disables the main Canvas for the match.
        Assert.Equal("3", GameObject.Find("Count").GetComponent<Text>().text);
        Assert.False(GameObject.Find("Canvas").GetComponent<Canvas>().enabled);
        Engine.SetButton("Right", true);
        Engine.Step();
        // One step of Right sets Dad's Walk to 1, so the human character answers input.
        Assert.Equal(1, Engine.AnimatorParameter(GameObject.Find("Dad").GetComponent<Animator>(), "Walk"));
        Engine.SetButton("Right", false);
        Assert.StartsWith("You Win 6-", PlayMatch(true));
        if (restart)
        {
            Assert.True(Scenes.Tap("Restart"));
            // Without swings every point goes to Mom: 0-6, the shortest match that six points with
            // a lead of two allow.
            Assert.Equal("You Lose 0-6", PlayMatch(false));
        }
        Assert.True(Scenes.Tap("Continue"));
        // Continue leads to a log line starting "Level 29 " within 6 s. Whether it says complete
        // or failed follows the last match played, not the first.
        Assert.True(RunUntil(() => Engine.Log.Exists(l => l.StartsWith("Level 29 ")), 6));
        Assert.Contains(restart ? "Level 29 failed" : "Level 29 complete", Engine.Log);
    }

    /// <summary>Use on Mom: she says her lines, then follows the player (MomFollow).</summary>
    [Fact]
    public void MomAgreesToTennisAndFollowsThePlayer()
    {
        QuestSystem.Task task = Scenes.Task("AskMom", "Ask Mom to play tennis.", new Vector3(0, 0, 4), typeof(MomFollow));
        GameObject mom = task.TaskPrefab.transform.Find("Target").gameObject;
        mom.name = "TennisMom";
        // The UseItem tag is what brings up the use button the player waits for below.
        mom.tag = "UseItem";
        mom.AddComponent<Animator>();
        mom.AddComponent<UnityEngine.AI.NavMeshAgent>().speed = 3;
        Play(task, StartTasks()[1]);
        // The follow point sits 1 to the side of the player and 1 behind.
        Scenes.Child(Player, "GirlFollowPoint").transform.localPosition = new Vector3(1, 0, -1);
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => GameObject.Find("use") != null, 5));
        Engine.SetAxis("Vertical", 0);
        Assert.True(Scenes.Tap("use"));
        Text line = Object.FindObjectOfType<TutorialManager>().Dialog_Text;
        Assert.Equal("Let go and play tennis.", line.text);
        // Mom's answer replaces the line after 3.5 s. Following turns on only after 3 more
        // seconds.
        Engine.Run(3.5f);
        Assert.Equal("Ok", line.text);
        // Mom is looked up again by the name set above before her MomFollow is read.
        mom = GameObject.Find("TennisMom");
        Assert.False(mom.GetComponent<MomFollow>().isEnableFollow);
        Engine.Run(3);
        Assert.True(mom.GetComponent<MomFollow>().isEnableFollow);
        Vector3 start = mom.transform.position;
        Engine.SetAxis("Vertical", -1);
        Engine.Run(3);
        Assert.True((float)Engine.AnimatorParameter(mom.GetComponent<Animator>(), "Speed") > 0);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(4);
        // After the player walks back for 3 s and rests for 4 s, Mom stands within 1.5 of the
        // follow point and more than 2 from where she started following.
        Assert.True(Vector3.Distance(Player.transform.Find("GirlFollowPoint").position, mom.transform.position) < 1.5f);
        Assert.True(Vector3.Distance(start, mom.transform.position) > 2);
    }
}
