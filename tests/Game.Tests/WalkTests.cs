/*
 * Tests player movement and the systems around it by loading the gameplay scene and feeding axes
 * and buttons through Engine. Play or PlayWith loads the scene. PlayWith also runs a callback
 * inside the scene builder, so extra triggers, a chaser or a map camera exist alongside the
 * standard objects. Refs and Hints read the shared References and TutorialManager singletons,
 * which give the assertions the run button, its sprites, the tutorial panels and the fade panel.
 * The numbers show walking at 1.5 units per second and running at 7, at stick values of 0.3 and 1
 * alike.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Walk, run and turn: PlayerController, the follow camera, the minimap, PlayerTrigger and
/// SetNavMeshTargetAfterDelay.</summary>
public class WalkTests : World
{
    static References Refs { get { return SingletonForScripts<References>.Instance; } }
    static TutorialManager Hints { get { return SingletonForScripts<TutorialManager>.Instance; } }

    /// <summary>Like Play, with more objects in the gameplay scene, built before its first frame.</summary>
    static void PlayWith(Action extra, params QuestSystem.Task[] tasks)
    {
        Scenes.RegisterGameplay(tasks);
        // The builder runs the standard gameplay setup first and then extra, so extra can already
        // use Refs and the objects it holds.
        Engine.RegisterScene("Gameplay", () => { Scenes.Gameplay(tasks); extra(); });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        // Half a second lets the loaded scene settle before the test acts.
        Engine.Run(0.5f);
    }

    /// <summary>
    /// The cast needs the parameter to be set. The tests see it above 0.9 when walking, above 1.9
    /// when running and below 0.01 at rest.
    /// </summary>
    static float Motion { get { return (float)Engine.AnimatorParameter(Player.GetComponent<Animator>(), "motion"); } }

    /// <summary>
    /// The button shows walkSprite while running and runSprite while walking, offering the other
    /// mode.
    /// </summary>
    static Sprite RunButtonSprite { get { return Refs.runButton.GetComponent<Image>().sprite; } }

    static GameObject Trigger(string name, Vector3 place)
    {
        var trigger = new GameObject(name).AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        // The 2-unit cube is centred on place, so it spans 1 unit on each side.
        trigger.size = new Vector3(2, 2, 2);
        trigger.transform.position = place;
        return trigger.gameObject;
    }

    [Fact]
    public void TheJoystickWalksAndTurnsThePlayerWithTheCameraBehind()
    {
        Play(StartTasks());
        Transform player = Player.transform;
        Transform camera = Camera.main.transform;
        Engine.SetAxis("Vertical", 1);
        Engine.Run(2);
        // 2 s at 1.5 units per second gives z ≈ 3, to one decimal.
        Assert.Equal(3f, player.position.z, 1);
        Assert.True(Motion > 0.9f);
        // The follow camera trails more than 2 behind, centred on x = 0 at height 3.
        Assert.True(camera.position.z < player.position.z - 2);
        Assert.Equal(0f, camera.position.x, 1);
        Assert.Equal(3f, camera.position.y, 1);

        Engine.SetAxis("Horizontal", 1);
        Engine.Run(2);
        Engine.SetAxis("Horizontal", 0);
        Engine.Run(3);
        // The player ends facing +x (yaw 90) and past x = 5. The camera swings behind on the new
        // heading and keeps the player's z.
        Assert.Equal(90f, player.eulerAngles.y, 0);
        Assert.True(player.position.x > 5);
        Assert.True(camera.position.x < player.position.x - 2);
        Assert.Equal(player.position.z, camera.position.z, 0);

        Engine.SetAxis("Vertical", 0);
        Engine.Run(2);
        // Motion falls below 0.01 within 2 s of releasing the stick.
        Assert.True(Motion < 0.01f);
    }

    [Fact]
    public void TheRunButtonTogglesRunningAndSwapsItsSprite()
    {
        Play(StartTasks());
        Assert.True(Scenes.Tap("Run"));
        Assert.True(Player.GetComponent<PlayerController>().isRun);
        Assert.Same(Refs.walkSprite, RunButtonSprite);
        Engine.SetAxis("Vertical", 0.3f);
        Engine.Run(2);
        // Running at stick 0.3 covers 14 in 2 s, which is 7 units per second.
        Assert.Equal(14f, Player.transform.position.z, 1);
        Assert.True(Motion > 1.9f);

        Assert.True(Scenes.Tap("Run"));
        Assert.False(Player.GetComponent<PlayerController>().isRun);
        Assert.Same(Refs.runSprite, RunButtonSprite);
        Engine.Run(2);
        // Walking again adds 3 in 2 s, the same 1.5 per second as at full stick.
        Assert.Equal(17f, Player.transform.position.z, 1);
    }

    [Fact]
    public void AWalkOnlyAreaStopsTheRunAndHidesTheRunButtonUntilThePlayerLeaves()
    {
        // The RunButtonTrigger cube at z = 10 spans z 9 to 11. Running at 7 per second, the player
        // reaches it in about 1.3 s, within the 3 s wait.
        PlayWith(() => Trigger("RunButtonTrigger", new Vector3(0, 0, 10)), StartTasks());
        Assert.True(Scenes.Tap("Run"));
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => !Refs.runButton.activeSelf, 3));
        Assert.False(Player.GetComponent<PlayerController>().isRun);
        Assert.Same(Refs.runSprite, RunButtonSprite);
        float z = Player.transform.position.z;
        Engine.Run(1);
        // Inside the area the player walks at 1.5 per second even though running was on.
        Assert.Equal(z + 1.5f, Player.transform.position.z, 1);
        // A hidden run button cannot be tapped.
        Assert.False(Scenes.Tap("Run"));
        Assert.True(RunUntil(() => Refs.runButton.activeSelf, 3));
        // The button returns only after the player is beyond the cube's far face at z = 11.
        Assert.True(Player.transform.position.z > 11.5f);
    }

    [Fact]
    public void WithoutTheJoystickPanelTheUpButtonWalksAndTheJoystickOnlyTurns()
    {
        Play(StartTasks());
        // With Ct1 off, Vertical alone no longer moves the player.
        GameObject.Find("Ct1").SetActive(false);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        Assert.Equal(0f, Player.transform.position.z, 2);

        Engine.SetButton("Up", true);
        Engine.Run(2);
        Assert.Equal(3f, Player.transform.position.z, 1);
        Engine.SetButton("Up", false);
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(2);
        // Horizontal now turns the player at 9 degrees per second: 18 after 2 s.
        Assert.Equal(18f, Player.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void AStillOrBusyPlayerDoesNotMove()
    {
        Play(StartTasks());
        Engine.Run(2);
        Assert.Equal(Vector3.zero, Player.transform.position);
        // isBusy blocks movement from input.
        Player.GetComponent<PlayerController>().isBusy = true;
        Engine.SetAxis("Vertical", 1);
        Engine.Run(2);
        Assert.Equal(Vector3.zero, Player.transform.position);
    }

    [Fact]
    public void TheLevelZeroTutorialStepsFromJoystickToSwipeToTheRunToggle()
    {
        // The level is set before Play so that the tutorial is set up for level 0 when the scene
        // starts.
        Constants.selectedLevel = 0;
        Play(StartTasks());
        // The swipe panel is the first child of CT2. Its CanvasGroup alpha and raycast flags show
        // whether the swipe step is live.
        CanvasGroup swipePanel = Refs.CT2.transform.GetChild(0).GetComponent<CanvasGroup>();
        Assert.True(Hints.Joystick.activeSelf);
        Assert.Equal("1/3", Refs.st.stepText.text);
        Assert.Equal(0f, swipePanel.alpha);
        Assert.False(swipePanel.blocksRaycasts);
        // Level 0 starts running.
        Assert.True(Player.GetComponent<PlayerController>().isRun);
        Assert.Same(Refs.walkSprite, RunButtonSprite);

        Engine.SetAxis("Vertical", 1);
        // One frame of Vertical input ends the joystick step.
        Engine.Step(1f / 30f);
        Assert.False(Hints.Joystick.activeSelf);
        Assert.True(Hints.Swipe.activeSelf);
        Assert.Equal("2/3", Refs.st.stepText.text);
        Assert.Equal(1f, swipePanel.alpha);
        Assert.True(swipePanel.interactable && swipePanel.blocksRaycasts);

        // A small swipe is not yet a turn that ends the step.
        Engine.SetAxis("HorizontalTouch", 2);
        Engine.Run(0.5f);
        Assert.True(Hints.Swipe.activeSelf);
        // HorizontalTouch held at 2 for 0.5 s does not count, but a single frame at 3 does. So the
        // swipe is judged on one frame's value rather than a sum, against a threshold above 2 and
        // at most 3.
        Engine.SetAxis("HorizontalTouch", 3);
        Engine.Step(1f / 30f);
        Assert.False(Hints.Swipe.activeSelf);
        Assert.True(Hints.ToggleWalkRunTutorial.activeSelf);
        Assert.Equal("3/3", Refs.st.stepText.text);

        // Level 0 started in running mode, so this tap switches to walking and shows runSprite,
        // which ends the last step; the counter stays at 3/3.
        Assert.True(Scenes.Tap("Run"));
        Assert.False(Hints.ToggleWalkRunTutorial.activeSelf);
        Assert.Same(Refs.runSprite, RunButtonSprite);
        Engine.Run(1);
        Assert.Equal("3/3", Refs.st.stepText.text);
        Assert.False(Hints.Joystick.activeSelf || Hints.Swipe.activeSelf);
    }

    [Fact]
    public void OtherLevelsShowNoMovementTutorial()
    {
        Play(StartTasks());
        Assert.False(Hints.Joystick.activeSelf);
        // Outside level 0 the swipe panel is visible from the start.
        Assert.True(Refs.CT2.transform.GetChild(0).GetComponent<CanvasGroup>().alpha > 0);
        Engine.SetAxis("Vertical", 1);
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(1);
        Assert.True(Scenes.Tap("Run"));
        Assert.False(Hints.Joystick.activeSelf || Hints.Swipe.activeSelf || Hints.ToggleWalkRunTutorial.activeSelf);
        // A null step text counts as empty.
        Assert.Equal("", Refs.st.stepText.text ?? "");
    }

    [Fact]
    public void AWallBetweenPlayerAndCameraPullsTheCameraInFront()
    {
        Play(StartTasks());
        // After 3 s the camera has settled behind the player at the origin.
        Engine.Run(3);
        var wall = new GameObject("Wall").AddComponent<BoxCollider>();
        wall.size = new Vector3(10, 10, 0.2f);
        // The wall's faces lie at z -1.6 and -1.4, between the player and the camera. Within 0.1 s
        // the camera moves in front of the wall, between -1.4 and the player.
        wall.transform.position = new Vector3(0, 0, -1.5f);
        Engine.Run(0.1f);
        Assert.True(Camera.main.transform.position.z > -1.4f);
        Assert.True(Camera.main.transform.position.z < 0);

        UnityEngine.Object.Destroy(wall.gameObject);
        Engine.Run(3);
        // With the wall gone, the camera returns to more than 2.5 behind within 3 s.
        Assert.True(Camera.main.transform.position.z < -2.5f);
    }

    [Fact]
    public void TheMinimapFollowsThePlayer()
    {
        Transform mapCamera = null;
        PlayWith(() =>
        {
            mapCamera = new GameObject("MapCamera").transform;
            mapCamera.position = new Vector3(0, 50, 0);
            // The controller is expected to keep mapCamera at x = 0 and height 50 while copying
            // only the player's z.
            Refs.miniMap.AddComponent<MapCanvasController>().mapCamera = mapCamera;
        }, StartTasks());
        Assert.Same(Player.transform, PauseMapCanvas.Player);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(2);
        Assert.Equal(new Vector3(0, 50, Player.transform.position.z), mapCamera.position);
    }

    [Fact]
    public void WalkingIntoTheDoorTriggerFadesAndMovesThePlayerToTheOtherSide()
    {
        PlayWith(() =>
        {
            Refs.players[0].AddComponent<PlayerTrigger>();
            // The outer door trigger spans z 3 to 5 on the player's walking line. The inner one
            // lies 30 along x.
            Trigger("MoveOutSide", new Vector3(0, 0, 4));
            Trigger("MoveInSide", new Vector3(30, 0, 0));
        }, StartTasks());
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Player.transform.position.x > 20, 4));
        // Entering MoveOutSide puts the player at x = 30 with z near 0, the MoveInSide position.
        // This happens under a fade above 0.8 that clears within 0.6 s.
        Assert.Equal(30f, Player.transform.position.x);
        Assert.True(Player.transform.position.z < 0.2f);
        Assert.True(Refs.fadePanel.alpha > 0.8f);
        Engine.SetAxis("Vertical", 0);
        Engine.Run(0.6f);
        Assert.Equal(0f, Refs.fadePanel.alpha);

        // Standing on the other door does not send the player back.
        Engine.Run(6);
        Assert.Equal(30f, Player.transform.position.x, 1);
        // Once the lock is over, stepping out and back in again does.
        Engine.SetAxis("Vertical", -1);
        Engine.Run(5);
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => Player.transform.position.x < 1, 3));
    }

    [Fact]
    public void TheChaserWaitsItsDelayThenRunsAtThePlayer()
    {
        GameObject chaser = null;
        PlayWith(() =>
        {
            chaser = new GameObject("Chaser");
            chaser.transform.position = new Vector3(10, 0, 0);
            chaser.AddComponent<Animator>();
            // With a stopping distance of 1, the chaser halts about 1 from the player, hence the
            // 1.1 check.
            chaser.AddComponent<NavMeshAgent>().stoppingDistance = 1;
            chaser.AddComponent<SetNavMeshTargetAfterDelay>();
        }, StartTasks());
        Engine.Run(2);
        Assert.Equal(new Vector3(10, 0, 0), chaser.transform.position);
        // For the first 2 s the chaser neither moves nor sets Speed, which reads as null.
        Assert.Null(Engine.AnimatorParameter(chaser.GetComponent<Animator>(), "Speed"));
        Engine.Run(1);
        // By 3 s the delay is over: Speed is 1 and the chaser has moved toward the player at the
        // origin.
        Assert.Equal(1f, Engine.AnimatorParameter(chaser.GetComponent<Animator>(), "Speed"));
        Assert.True(chaser.transform.position.x < 10);
        Engine.Run(4);
        Assert.True(Vector3.Distance(chaser.transform.position, Player.transform.position) < 1.1f);
        // Once it has arrived, Speed goes back to 0.
        Assert.Equal(0f, Engine.AnimatorParameter(chaser.GetComponent<Animator>(), "Speed"));
    }
}
