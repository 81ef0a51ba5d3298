/*
 * Tests the snow shovel and the snowball throw. Patch covers a 4 by 4 trigger area centred at z 6
 * with a fully white texture. A single shovel stroke is driven by the EndShovel message and
 * counted through the static onEndShovel event. The test then checks that the texture row under
 * the player has turned transparent while the far edge stays white.
 */
using UnityEngine;
using Xunit;

/// <summary>Snow: the shovel through the Use button (CleanSnow) and the snowball throw (PlayerSnowBall).</summary>
public class SnowTests : World
{
    /// <summary>A 4 by 4 patch at z 4 to 8, covered (a white texture of the given size), that Use shovels.</summary>
    internal static CleanerTool Patch(GameObject patch, int size)
    {
        patch.transform.position = new Vector3(0, 0, 6);
        var tool = patch.AddComponent<CleanerTool>();
        tool.texture = new Texture2D(size, size);
        var snow = new Color[size * size];
        // Every pixel starts white with alpha 1, so any alpha below that afterwards was cleared by
        // the stroke.
        for (int i = 0; i < snow.Length; i++) snow[i] = Color.white;
        tool.texture.SetPixels(0, 0, size, size, snow);
        patch.AddComponent<CleanSnow>();
        PersuadeTests.UseItem(patch, "SnowArea", 6).GetComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        return tool;
    }

    [Fact]
    public void AShovelStrokeClearsSnowWhereThePlayerStands()
    {
        Play(StartTasks());
        CleanerTool tool = Patch(new GameObject("SnowPatch"), 64);
        PersuadeTests.WalkAndUse();
        Engine.Step(0.1f);
        Assert.Equal("Shovel", Engine.AnimatorState(Player.GetComponent<Animator>()));
        int strokes = 0;
        CleanSnow.EndShovelHandler counted = () => strokes++;
        CleanSnow.onEndShovel += counted;
        Player.SendMessage("EndShovel");
        // The handler is removed right after the message, so the static event keeps no closure
        // from this test.
        CleanSnow.onEndShovel -= counted;
        Assert.Equal(1, strokes);
        Assert.InRange(tool.percentageDone, 0.01f, 0.5f);
        // This maps the player's z within the patch, which runs from z 4 to z 8, to a texture row:
        // at z 6 it gives (6 - 4) / 4 * 64 = 32. The clamp keeps it within 0 to 63 if the player
        // stands outside the patch.
        int row = (int)((Player.transform.position.z - 4) / 4 * 64);
        Assert.True(tool.texture.GetPixels(32, Mathf.Clamp(row, 0, 63), 1, 1)[0].a < 0.5f);
        // Row 63 is the far edge near z 8, which must stay fully covered after one stroke.
        Assert.Equal(1f, tool.texture.GetPixels(32, 63, 1, 1)[0].a);
    }

    [Fact]
    public void TheThrowClipsEventLaunchesASnowballForward()
    {
        Play(StartTasks());
        var thrower = new GameObject("SnowPlayer").AddComponent<PlayerSnowBall>();
        thrower.throwPoint = Scenes.Child(thrower.gameObject, "Hand").transform;
        thrower.throwPoint.position = new Vector3(0, 1, 0);
        thrower.snowBall = Engine.Prefab("SnowBall");
        // Gravity is off, so a z beyond 1 after 0.5 seconds comes from the throw alone and not
        // from falling.
        thrower.snowBall.AddComponent<Rigidbody>().useGravity = false;
        Player.SendMessage("PlayerThrowSnowBall");
        Engine.Run(0.5f);
        GameObject ball = GameObject.Find("SnowBall(Clone)");
        Assert.True(ball.transform.position.z > 1);
        Assert.Empty(Engine.Errors);
    }
}
