/*
 * Drives the dance task through four kinds of play. In each round the babysitter shows a move, the
 * test reads the move's name from the instruction dialog, and it presses either that move's button
 * or a wrong one. It then checks the right/wrong text, and after five rounds it reads the result
 * from the log. Dance builds the task prefab with the babysitter's animator states, the kids, the
 * camera and the UI, and Press holds a button for exactly one step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Dance: copy the babysitter's five moves; three right win, fewer or Back lose.</summary>
public class DanceTests : World
{
    /// <summary>The dance task: the babysitter, whose move states end in DanceEndAnimator, the kids and the dance UI.</summary>
    static QuestSystem.Task Dance()
    {
        QuestSystem.Task task = Scenes.Task("Dance", "Dance with the kids.", new Vector3(0, 0, 30), typeof(DanceController));
        GameObject prefab = task.TaskPrefab;
        var dance = prefab.transform.Find("Target").GetComponent<DanceController>();
        dance.babySitter = Scenes.Child(prefab, "Babysitter").transform;
        Animator sitter = dance.babySitter.gameObject.AddComponent<Animator>();
        foreach (string move in new[] { "Flip", "Spin", "Jump" })
        {
            // Each move state lasts 1.5 seconds, runs DanceEndAnimator and then returns to Idle.
            Engine.AddStateBehaviour(sitter, move, new DanceEndAnimator());
            Engine.SetStateLength(sitter, move, 1.5f);
            Engine.SetStateExit(sitter, move, "Idle");
        }
        Scenes.Child(dance.babySitter.gameObject, "Rig");
        Scenes.Child(dance.babySitter.gameObject, "Body");
        dance.kidBoy = Scenes.Child(prefab, "Boy").AddComponent<Animator>();
        dance.kidGirl = Scenes.Child(prefab, "Girl").AddComponent<Animator>();
        dance.danceCam = Scenes.Child(prefab, "DanceCam");
        GameObject ui = Scenes.Child(prefab, "DanceUI");
        dance.canvasGroup = ui.AddComponent<CanvasGroup>();
        // The dance UI starts out ignoring taps.
        dance.canvasGroup.blocksRaycasts = false;
        dance.danceInstructionDailog = Scenes.Child(ui, "Instruction");
        dance.danceInstructionText = dance.danceInstructionDailog.AddComponent<Text>();
        dance.rightWrongDailog = Scenes.Child(ui, "RightWrong");
        dance.rightWrongText = dance.rightWrongDailog.AddComponent<Text>();
        dance.danceInstructionDailog.SetActive(false);
        dance.rightWrongDailog.SetActive(false);
        Scenes.Child(ui, "Back").AddComponent<Button>().onClick.AddListener(dance.OnBackBtnClick);
        return task;
    }

    static void Press(string move)
    {
        // The button is down for one Step only, so the controller sees a single press.
        Engine.SetButton(move, true);
        Engine.Step();
        Engine.SetButton(move, false);
    }

    /// <summary>0: every move copied; 1: every move wrong; 2: Back as soon as the dance shows; 3: every move
    /// wrong, then right once its dance is over, before the next move shows (not scored).</summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void FiveMovesCopiedWinAndWrongMovesOrBackLose(int play)
    {
        Play(Dance());
        DanceController dance = Object.FindObjectOfType<DanceController>();
        for (int i = 0; i < 5; i++)
        {
            Assert.True(RunUntil(() => dance.danceInstructionDailog.activeSelf, 8));
            if (play == 2)
            {
                Assert.True(Scenes.Tap("Back"));
                break;
            }
            string move = dance.danceInstructionText.text;
            // The wrong move is Flip unless the shown move is Flip, in which case it is Spin, so
            // it always differs: for a shown Spin the test presses Flip.
            Press(play == 0 ? move : move == "Flip" ? "Spin" : "Flip");
            Assert.Equal(play == 0 ? "Right" : "Wrong", dance.rightWrongText.text);
            if (play == 3)
            {
                Engine.Run(2);
                // Pressing the right move two seconds late leaves the text at Wrong, so the late
                // press is not scored.
                Press(move);
                Assert.Equal("Wrong", dance.rightWrongText.text);
            }
            // Each round waits for the instruction to hide before the next move may show.
            Assert.True(RunUntil(() => !dance.danceInstructionDailog.activeSelf, 4));
        }
        // Whatever the play, the task ends with a log line starting "Level 29 ", and it reads
        // complete only when every move was copied.
        Assert.True(RunUntil(() => Engine.Log.Exists(l => l.StartsWith("Level 29 ")), 8));
        Assert.Contains(play == 0 ? "Level 29 complete" : "Level 29 failed", Engine.Log);
        // The dance camera is gone once the task has ended.
        Assert.Null(GameObject.Find("DanceCam"));
    }
}
