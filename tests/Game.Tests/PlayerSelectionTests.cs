/*
 * Drives the player selection menu that Menu builds. It has four cloth entries with textures and
 * locked and selected markers, plus Play, WatchVideo, Up, Down and Back buttons, all wired by
 * listeners so Scenes.Tap can press them by name. The preview mesh is found by its Respawn tag,
 * and its material's texture shows the chosen cloth. One test checks that a locked cloth keeps
 * Play hidden until an ad reward unlocks and saves it. The other checks that scrolling stops at
 * its limits and that Back leaves without saving the choice.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Player selection menu: PlayerSelectionMenu.</summary>
public class PlayerSelectionTests : World
{
    /// <summary>The menu scene: the preview ("Finish" animator, "Respawn" mesh) and the menu prefab
    /// with its cloth list and buttons, each wired as the Inspector does.</summary>
    static PlayerSelectionMenu Menu()
    {
        Scenes.Boot();
        var preview = new GameObject("Preview") { tag = "Finish" };
        preview.AddComponent<Animator>();
        // A Standard shader material gives the preview a texture slot for the menu to set.
        new GameObject("PreviewMesh") { tag = "Respawn" }.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        var root = new GameObject("PlayerSelectionMenu") { tag = "PlayerSelectionMenu" };
        var menu = root.AddComponent<PlayerSelectionMenu>();
        menu.playersTextures = new Texture[4];
        menu.lockedImages = new GameObject[4];
        menu.selectedImages = new GameObject[4];
        menu.clothArea = Scenes.Child(root, "ClothArea").AddComponent<RectTransform>();
        for (int i = 0; i < 4; i++)
        {
            int cloth = i;
            // Each cloth gets its own 1x1 texture, so Assert.Same can tell which one the preview
            // shows.
            menu.playersTextures[i] = new Texture2D(1, 1) { name = "Player" + i };
            GameObject item = Scenes.Child(menu.clothArea.gameObject, "Cloth" + i);
            item.AddComponent<Button>().onClick.AddListener(() => menu.SelectCloth(cloth));
            menu.lockedImages[i] = Scenes.Child(item, "Locked");
            menu.selectedImages[i] = Scenes.Child(item, "Selected");
        }
        menu.playBtn = Button(root, "Play", menu.PlayGame);
        menu.lockedBtn = Button(root, "WatchVideo", menu.WatchVideo);
        menu.lockedBtn.SetActive(false);
        Button(root, "Up", menu.UpBtn);
        Button(root, "Down", menu.DownBtn);
        Button(root, "Back", menu.Back);
        // The short run lets the menu start up and mark the locked cloths before the tests inspect
        // them.
        Engine.Run(0.1f);
        return menu;
    }

    internal static GameObject Button(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        GameObject go = Scenes.Child(parent, name);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static Texture Preview { get { return GameObject.FindWithTag("Respawn").GetComponent<SkinnedMeshRenderer>().material.mainTexture; } }

    [Fact]
    public void ALockedClothUnlocksOnlyByAWatchedVideoAndPlaySavesIt()
    {
        PlayerSelectionMenu menu = Menu();
        Assert.False(menu.lockedImages[0].activeSelf);
        // At start, cloth 0 is expected unlocked and cloth 2 locked.
        Assert.True(menu.lockedImages[2].activeSelf);
        Assert.True(Scenes.Tap("Cloth2"));
        Assert.Same(menu.playersTextures[2], Preview);
        Assert.True(menu.selectedImages[2].activeSelf);
        // While the selected cloth is locked, Play stays hidden and WatchVideo is offered instead.
        Assert.Null(GameObject.Find("Play"));
        Assert.True(Scenes.Tap("WatchVideo"));
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("unlock_level_winterstory(Clone)"));
        Assert.Null(GameObject.Find("Play"));
        // Watching alone opens the unlock prefab but must not unlock the cloth before the reward
        // arrives.
        Assert.False(UserPrefs.playerUnlockArray[2]);

        // The ad manager's reward call is expected to unlock index 2, save playerUnlock2 as 1 and
        // hide its lock.
        Tapdaq.AdManager.Reward();
        Assert.True(UserPrefs.playerUnlockArray[2]);
        Assert.Equal(1, PlayerPrefs.GetInt("playerUnlock2"));
        Assert.False(menu.lockedImages[2].activeSelf);
        Assert.True(Scenes.Tap("Play"));
        Engine.Run(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("currentPlayer"));
        Assert.Null(GameObject.Find("PlayerSelectionMenu"));
        Assert.NotNull(GameObject.Find("winterStory_levelselect(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheListScrollsWithinItsBoundsAndBackLeavesWithoutSaving()
    {
        PlayerSelectionMenu menu = Menu();
        for (int i = 0; i < 6; i++) Scenes.Tap("Up");
        // Six Ups stop at -800 and ten Downs stop at 800, so extra taps past either bound do
        // nothing.
        Assert.Equal(-800, menu.clothArea.anchoredPosition.y);
        for (int i = 0; i < 10; i++) Scenes.Tap("Down");
        Assert.Equal(800, menu.clothArea.anchoredPosition.y);
        Scenes.Tap("Cloth3");
        Assert.True(Scenes.Tap("Back"));
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("PlayerSelectionMenu"));
        Assert.NotNull(GameObject.Find("mainMenu_winter(Clone)"));
        // Cloth 3 was chosen but never played, so currentPlayer stays 0 after Back.
        Assert.Equal(0, PlayerPrefs.GetInt("currentPlayer"));
    }
}
