/*
 * Checks, for both the car UI and the tennis UI, that a Pause button wired to the component's
 * PauseGame pauses GameManager and holds the player still, and that a second tap lets the player
 * walk on. PauseButton builds a bare Button with the handler added as a listener, so Scenes.Tap
 * can press it by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Pause: the pause buttons of the car UI and of the tennis UI reach MenuManager.</summary>
public class PauseTests : World
{
    /// <summary>A UI button whose onClick runs the given handler, as the Inspector wires it.</summary>
    static void PauseButton(string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = new GameObject(name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
    }

    [Theory]
    [InlineData("CarDriveUI")]
    [InlineData("TennisGameManager")]
    public void ThePauseButtonStopsTheGameAndTappedAgainResumesIt(string ui)
    {
        Play(StartTasks());
        new GameObject("MenuManager").AddComponent<MenuManager>();
        if (ui == "CarDriveUI") PauseButton("Pause", new GameObject(ui).AddComponent<CarDriveUI>().PauseGame);
        else
        {
            // Only the tennis variant gets a car spawner and a PlayerPosition transform.
            new GameObject("ITSCarSpawner").AddComponent<ITSCarSpawnerController>();
            var tennis = new GameObject(ui).AddComponent<TennisGameManager>();
            tennis.PlayerPosition = new GameObject("TennisPlayerPosition").transform;
            PauseButton("Pause", tennis.PauseGame);
        }
        Engine.SetAxis("Vertical", 1);
        Engine.Run(0.5f);
        Assert.True(Scenes.Tap("Pause"));
        // The position is sampled just after pausing. With the forward axis still held, it must
        // not change over the next second.
        Vector3 at = Player.transform.position;
        Engine.Run(1);
        Assert.True(SingeltonBase<GameManager>.Instance.isGamePaused);
        Assert.Equal(at, Player.transform.position);
        Assert.True(Scenes.Tap("Pause"));
        Engine.Run(1);
        Assert.False(SingeltonBase<GameManager>.Instance.isGamePaused);
        // After resuming, the held axis must carry the player more than 0.5 further in 1 s.
        Assert.True(Player.transform.position.z > at.z + 0.5f);
        Assert.Empty(Engine.Errors);
    }
}
