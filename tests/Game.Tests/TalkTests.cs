/*
 * Tests NPC conversations in the talking level. Each test builds a scene through TalkScene, lets
 * the walking NPC come near the player, then taps the talk or help button and steps the engine
 * clock. Bubbles reads the text of every ChatPanel anchored on a speaker, and Speed reads the
 * NPC's animator Speed. Together they let the assertions check who is speaking, what was said and
 * whether the NPC is halted. The timings fit one chat: the player's line shows at once, the NPC
 * answers within 3.5 s and walks on by 7.6 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Talk to an NPC and ask for help: TalkingBehaviour, AnimalBehaviour, LookBehaviour,
/// ChatManager, ChatPanel, Dialouges.</summary>
public class TalkTests : World
{
    /// <summary>The talking level's scene: the chat manager with its bubble prefab and dialogues, the
    /// player prefab's TalkingBehaviour, and an NPC walking toward the player's place.</summary>
    static GameObject TalkScene()
    {
        Play(StartTasks());
        Player.AddComponent<TalkingBehaviour>();

        GameObject bubble = Engine.Prefab("ChatBubble");
        bubble.AddComponent<RectTransform>();
        bubble.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        GameObject panel = Scenes.Child(bubble, "Panel");
        panel.AddComponent<RectTransform>();
        var chatPanel = panel.AddComponent<ChatPanel>();
        chatPanel._text = panel.AddComponent<Text>();
        chatPanel.distance = 2;
        var chat = new GameObject("ChatManager");
        chat.AddComponent<ChatManager>().Dialog = bubble;
        chat.AddComponent<Dialouges>();

        var npc = new GameObject("Neighbour") { tag = "NPC" };
        npc.transform.position = new Vector3(4, 0, 0);
        // The trigger box reaches 1.5 on each side of the NPC. Starting at x = 4 and walking
        // toward x = -4 at speed 1, its edge reaches the origin, where the player starts, after
        // about 2.5 s and leaves it after about 5.5 s. That fits the 5 s and 10 s waits in the
        // tests.
        var trigger = npc.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(3, 2, 3);
        // The NPC's animator controller holds its walking Speed.
        npc.AddComponent<Animator>().SetFloat("Speed", 1);
        npc.AddComponent<NavMeshAgent>().speed = 1;
        npc.AddComponent<LookBehaviour>();
        var points = new GameObject("Points");
        // The single path point at x = -4 sends the NPC along -x, straight through the player's
        // place.
        Scenes.Child(points, "Point").transform.position = new Vector3(-4, 0, 0);
        var walker = npc.AddComponent<AnimalBehaviour>();
        walker.Walking = true;
        walker.PointsArray = points.transform;
        return npc;
    }

    static string[] Bubbles(GameObject speaker)
    {
        // Panels are matched by their _object transform, so a speaker with no open bubble gives an
        // empty array; Single and Empty count bubbles through it.
        return Object.FindObjectsOfType<ChatPanel>().Where(p => p._object == speaker.transform).Select(p => p._text.text).ToArray();
    }

    /// <summary>
    /// The value comes back boxed, so the tests compare it with 0f and 1f by object equality.
    /// </summary>
    static object Speed(GameObject npc) { return Engine.AnimatorParameter(npc.GetComponent<Animator>(), "Speed"); }

    [Fact]
    public void TalkingToANearNpcStopsItAndItAnswersInABubble()
    {
        GameObject npc = TalkScene();
        // The tap only succeeds once the talk button exists, which needs the NPC near; RunUntil
        // gives up after 5 s.
        Assert.True(RunUntil(() => Scenes.Tap("talk"), 5));
        Engine.Step(0.1f);
        Assert.Single(Bubbles(Player));
        Assert.Equal(0f, Speed(npc));
        Vector3 stoppedAt = npc.transform.position;
        Engine.Run(3.5f);
        Assert.Equal(stoppedAt, npc.transform.position);
        // A dot product above 0.99 means the NPC faces the player within about 8 degrees.
        Assert.True(Vector3.Dot(npc.transform.forward, (Player.transform.position - npc.transform.position).normalized) > 0.99f);
        string reply = Assert.Single(Bubbles(npc));
        Assert.Contains(reply, new[] { "Hello to you too!", "Good morning to you!", "I am fine, thank you.", "Not now, please.", "I am busy." });
        // This brings the time since the tap to 0.1 + 3.5 + 4 = 7.6 s, by which the chat is over
        // and the NPC walks on at Speed 1.
        Engine.Run(4);
        Assert.NotEqual(stoppedAt, npc.transform.position);
        Assert.Equal(1f, Speed(npc));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AskingForHelpGivesTheLevelsHelpLinesAndHidesTheHelpButton()
    {
        GameObject npc = TalkScene();
        Assert.True(RunUntil(() => Scenes.Tap("help"), 5));
        Engine.Step(0.1f);
        Assert.Null(GameObject.Find("help"));
        Assert.Equal(new[] { "Could you help me with this, please?" }, Bubbles(Player));
        Engine.Run(3.5f);
        Assert.Equal(new[] { "Of course, I will help you." }, Bubbles(npc));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TalkingAgainAsTheChatEndsKeepsTheNpcUntilThatChatEndsToo()
    {
        GameObject npc = TalkScene();
        Assert.True(RunUntil(() => Scenes.Tap("talk"), 5));
        Vector3 stoppedAt = npc.transform.position;
        Engine.Run(6.2f);
        // The second tap at 6.2 s must restart the hold. The NPC is still in place at 12.7 s and
        // moving by 14.2 s, that is 6.5 to 8 s after the second tap, like a fresh chat.
        Assert.True(Scenes.Tap("talk"));
        Engine.Run(6.5f);
        Assert.Equal(stoppedAt, npc.transform.position);
        Engine.Run(1.5f);
        Assert.NotEqual(stoppedAt, npc.transform.position);
        Assert.Equal(1f, Speed(npc));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTalkButtonsShowOnlyWhileAnNpcIsNear()
    {
        TalkScene();
        // Before the NPC's trigger reaches the player there is no talk button, so the tap fails.
        Assert.False(Scenes.Tap("talk"));
        Assert.True(RunUntil(() => GameObject.Find("talk") != null && GameObject.Find("help") != null, 5));
        Assert.True(RunUntil(() => GameObject.Find("talk") == null && GameObject.Find("help") == null, 10));
        Assert.False(Scenes.Tap("talk"));
        // Failed taps leave no bubble open.
        Assert.Empty(Object.FindObjectsOfType<ChatPanel>());
    }
}
