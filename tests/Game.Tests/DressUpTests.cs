/*
 * Tests choosing clothes and swimsuits and keeping those choices. It covers Mommy's dress-up
 * pop-up of cloth buttons, the animation that runs while she changes, and locked clothes unlocked
 * by a rewarded video. It also covers the baby's swimsuit, chosen in a gameplay task and shown
 * again by SelectedSwinSuit. Each saving test builds its scene, plays, calls Engine.Reset, and
 * builds again with the same data folder to check the choice was kept.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Cloth = Constants.ClothesType;

/// <summary>Dress-up: ClothSelectedButton, PopUp, DressController, ChangingClothesBehavior;
/// the baby's swimsuit: DressChange, SelectedSwinSuit.</summary>
public class DressUpTests : World
{
    /// <summary>A cloth button of the pop-up: its lock and highlight, and the texture it puts on mat.</summary>
    static void ClothButton(PopUp popUp, Material mat, string name, int index, Cloth type, bool locked = false)
    {
        var cloth = Scenes.Child(popUp.gameObject, name).AddComponent<ClothSelectedButton>();
        cloth.gameObject.AddComponent<Button>().onClick.AddListener(cloth.ButtonClicked);
        cloth.index = index;
        cloth.clothType = type;
        // Every type except Bottom counts as a top.
        cloth.isTop = type != Cloth.Bottom;
        // Mommy is found by name, so she must exist before any button is made; DressUp creates her
        // first.
        cloth.mommy = GameObject.Find("Mommy");
        cloth.mat = mat;
        // The texture is named after its button, so Worn can report which button's cloth is on.
        cloth.tex = new Texture2D(1, 1) { name = name };
        cloth.lockedSprite = Scenes.Child(cloth.gameObject, "Locked");
        cloth.lockedSprite.SetActive(locked);
        cloth.selectedSprite = Scenes.Child(cloth.gameObject, "Selected");
        cloth.selectedSprite.SetActive(false);
    }

    /// <summary>The dress-up scene: Mommy in her clothes, with her dress animation, and the pop-up of
    /// three tops (plain, checked shirt, pineapple shirt locked) and two bottoms (the second locked).</summary>
    static PopUp DressUp()
    {
        Scenes.Boot();
        var mommy = new GameObject("Mommy");
        Animator animator = mommy.AddComponent<Animator>();
        Engine.AddStateBehaviour(animator, "ChangeClothes", new ChangingClothesBehavior());
        Engine.SetStateExit(animator, "ChangeClothes", "Idle");
        var dress = mommy.AddComponent<DressController>();
        dress.bodyMesh = Scenes.Child(mommy, "Body");
        dress.bottom = Scenes.Child(mommy, "Bottom");
        // These tops are in a different order from the buttons: Top1 shows CheckedShirt at index
        // 0, Top2 shows PinappleShirt at index 1, and Top sits at index 2.
        dress.tops = new[] { Scenes.Child(mommy, "CheckedShirt"), Scenes.Child(mommy, "PinappleShirt"), Scenes.Child(mommy, "Top") };
        var popUp = new GameObject("PopUp").AddComponent<PopUp>();
        popUp.selectButton = Scenes.Child(popUp.gameObject, "Select");
        popUp.unlockButton = PlayerSelectionTests.Button(popUp.gameObject, "Unlock", popUp.UnlockSelectedCloth);
        popUp.unlockButton.SetActive(false);
        var top = new Material(Shader.Find("Standard"));
        var bottom = new Material(Shader.Find("Standard"));
        // All tops share one material and both bottoms share another, so the cloth on can be read
        // through any button of its kind.
        ClothButton(popUp, top, "Top0", 0, Cloth.Top);
        ClothButton(popUp, top, "Top1", 1, Cloth.CheckedShirt);
        ClothButton(popUp, top, "Top2", 2, Cloth.PinappleShirt, true);
        ClothButton(popUp, bottom, "Bottom0", 0, Cloth.Bottom);
        ClothButton(popUp, bottom, "Bottom1", 1, Cloth.Bottom, true);
        popUp.tops = new[] { Find("Top0").gameObject, Find("Top1").gameObject, Find("Top2").gameObject };
        popUp.bottoms = new[] { Find("Bottom0").gameObject, Find("Bottom1").gameObject };
        // A short run lets the scripts start and apply any saved choice.
        Engine.Run(0.1f);
        return popUp;
    }

    static ClothSelectedButton Find(string name) { return GameObject.Find(name).GetComponent<ClothSelectedButton>(); }

    /// <summary>
    /// Reads the shared top and bottom materials through Top0 and Bottom0; on a fresh start this
    /// gives "Top0 Bottom0".
    /// </summary>
    static string Worn { get { return Find("Top0").mat.mainTexture.name + " " + Find("Bottom0").mat.mainTexture.name; } }

    /// <summary>
    /// Gives one entry per Mommy top: its name when active, or "-" when hidden.
    /// </summary>
    static string[] TopsShown { get { return System.Array.ConvertAll(Object.FindObjectOfType<DressController>().tops, t => t.activeSelf ? t.name : "-"); } }

    [Fact]
    public void AChosenClothIsWornSavedAndWornAgainOnTheNextStart()
    {
        DressUp();
        Assert.Equal("Top0 Bottom0", Worn);
        Assert.True(Scenes.Tap("Top1"));
        Engine.Step(0.1f);
        Assert.Equal(new[] { "CheckedShirt", "-", "-" }, TopsShown);
        Assert.Equal("Top1 Bottom0", Worn);
        Assert.True(Find("Top1").selectedSprite.activeSelf);
        Assert.False(Find("Top0").selectedSprite.activeSelf);
        // A tap starts the dress animation, and the flag stays set until the state ends and
        // ChangingClothesBehavior clears it.
        Assert.True(Constants.isPlayingDressAnimation);
        Assert.True(Scenes.Tap("Bottom0"));
        // A tap while the animation is playing does not set its trigger again.
        Assert.False(Engine.AnimatorTriggerSet(GameObject.Find("Mommy").GetComponent<Animator>(), "ChangeClothes"));
        Engine.Run(1.5f);
        Assert.False(Constants.isPlayingDressAnimation);

        // After the reset the data folder is set back, so the second DressUp reads what the first
        // one saved.
        Engine.Reset();
        Application.persistentDataPath = DataFolder;
        DressUp();
        Assert.Equal("Top1 Bottom0", Worn);
        Assert.Equal(new[] { "CheckedShirt", "-", "-" }, TopsShown);
        Assert.False(Find("Top1").lockedSprite.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ALockedClothArmsTheUnlockButtonAndIsWornOnlyAfterAWatchedVideo()
    {
        DressUp();
        Assert.True(Scenes.Tap("Top2"));
        // Tapping a locked cloth hides Select; Unlock is the button the test taps next.
        Assert.Null(GameObject.Find("Select"));
        Assert.True(Scenes.Tap("Unlock"));
        Engine.Run(1);
        // Nothing changes until the ad reports a reward.
        Assert.Equal("Top0 Bottom0", Worn);
        Assert.True(Find("Top2").lockedSprite.activeSelf);
        Tapdaq.AdManager.Reward();
        Assert.Equal("Top2 Bottom0", Worn);
        Assert.Equal(new[] { "-", "PinappleShirt", "-" }, TopsShown);
        // The pineapple shirt is saved as top 1, its index among Mommy's tops, not its button
        // index 2.
        Assert.Equal(1, PlayerPrefs.GetInt("top"));
        Assert.False(Find("Top2").lockedSprite.activeSelf);
    }

    /// <summary>The baby's swimsuit task: the dressing camera, the baby, and the hidden choice panel
    /// with a button for each suit and the confirm button.</summary>
    static QuestSystem.Task SwimSuitTask()
    {
        GameObject prefab = Engine.Prefab("DressBaby");
        var dress = prefab.AddComponent<DressChange>();
        dress.dressingCam = Scenes.Child(prefab, "DressingCam");
        Scenes.Child(prefab, "CamPosition1");
        prefab.AddComponent<LevelTargets>().targets = new Transform[0];
        dress.baby = Scenes.Child(prefab, "Baby").AddComponent<SkinnedMeshRenderer>();
        dress.dressMat = new[] { new Material(Shader.Find("Suit0")), new Material(Shader.Find("Suit1")) };
        dress.canvasGroup = Scenes.Child(prefab, "Choices").AddComponent<CanvasGroup>();
        // The panel starts invisible and ignores taps, so the first Suit1 tap fails until the task
        // shows it.
        dress.canvasGroup.alpha = 0;
        dress.canvasGroup.blocksRaycasts = false;
        dress.selectionSprite = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // A for loop's variable is shared by every pass, so each lambda needs its own copy of
            // the suit number.
            int suit = i;
            // The handler looks up DressChange at tap time, because the scene holds a clone of
            // this prefab.
            GameObject button = PlayerSelectionTests.Button(dress.canvasGroup.gameObject, "Suit" + i, () => Object.FindObjectOfType<DressChange>().SelectClothes(suit));
            dress.selectionSprite[i] = Scenes.Child(button, "Selected");
        }
        PlayerSelectionTests.Button(dress.canvasGroup.gameObject, "Confirm", () => Object.FindObjectOfType<DressChange>().ConformClothes());
        return new QuestSystem.Task { TaskPrefab = prefab, TaskText = "Dress the baby.", CamPosition = new System.Collections.Generic.List<Transform>() };
    }

    static Material Suit(GameObject baby) { return baby.GetComponent<SkinnedMeshRenderer>().sharedMaterial; }

    [Fact]
    public void TheBabysSwimsuitIsChosenSavedAndShownAgainLater()
    {
        Engine.RegisterScene("Gameplay", () =>
        {
            // The swimsuit task comes first, followed by the second start task, which the test
            // expects to be current afterwards.
            Scenes.Gameplay(new[] { SwimSuitTask(), StartTasks()[1] });
            Scenes.Child(GameObject.FindWithTag("MenuBar"), "Buttons");
            GameObject dad = Object.FindObjectOfType<References>().players[0];
            dad.GetComponent<PlayerController>().arrowMesh = Scenes.Child(dad, "Arrow");
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(1);
        // One second in, the choices are not yet tappable; 3.5 seconds later they are.
        Assert.False(Scenes.Tap("Suit1"));
        Engine.Run(3.5f);
        Assert.True(Scenes.Tap("Suit1"));
        Assert.Equal("Suit1", Suit(GameObject.Find("Baby")).name);
        Assert.True(Scenes.Tap("Confirm"));
        Assert.True(Scenes.Tap("Confirm"));
        Engine.Run(3.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("SwimSuit"));
        Assert.StartsWith("GoToTennisCourt", Object.FindObjectOfType<QuestSystem>().currentTask.name);
        // Finishing the swimsuit moves on to the next task without completing the mission, and the
        // player's arrow is shown.
        Assert.False(Object.FindObjectOfType<QuestSystem>().isMissionCompleted);
        Assert.True(Player.GetComponent<PlayerController>().arrowMesh.activeSelf);

        Engine.Reset();
        Application.persistentDataPath = DataFolder;
        var shown = new GameObject("Baby").AddComponent<SelectedSwinSuit>();
        shown.baby = shown.gameObject.AddComponent<SkinnedMeshRenderer>();
        shown.dressMat = new[] { new Material(Shader.Find("Suit0")), new Material(Shader.Find("Suit1")) };
        // One step lets SelectedSwinSuit put the saved suit on the baby.
        Engine.Step();
        Assert.Equal("Suit1", Suit(shown.gameObject).name);
        Assert.Empty(Engine.Errors);
    }
}
