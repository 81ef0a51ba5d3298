using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Piano: grandpa unlocks the piano; four prompted keys show Correct or Wrong and end the task.</summary>
public class PianoTests : World
{
    /// <summary>The piano with its seat and chair: the piano task, with grandpa on the way, or the free piano.</summary>
    static QuestSystem.Task Piano(bool task = true)
    {
        QuestSystem.Task room = Scenes.Task("PianoRoom", "Play the piano.", new Vector3(0, 0, 8), task ? typeof(PianoTask) : typeof(PlayPiano));
        GameObject piano = room.TaskPrefab.transform.Find("Target").gameObject;
        piano.name = "Piano";
        piano.tag = "UseItem";
        piano.AddComponent<AudioSource>();
        Component play = piano.GetComponent(task ? typeof(PianoTask) : typeof(PlayPiano));
        Scenes.Set(play, "targetPosition", Scenes.Child(room.TaskPrefab, "Seat").transform);
        Scenes.Set(play, "Chair", Scenes.Child(room.TaskPrefab, "Chair"));
        room.TaskPrefab.transform.Find("Chair").gameObject.SetActive(false);
        if (!task) return room;
        GameObject grandpa = Scenes.Child(room.TaskPrefab, "Grandpa");
        grandpa.transform.position = new Vector3(0, 0, 4);
        grandpa.AddComponent<BoxCollider>().isTrigger = true;
        grandpa.AddComponent<AngryYoungMan>().piano = piano.AddComponent<PlaySequence>();
        return room;
    }

    /// <summary>The gameplay scene with the piano keyboard UI that MenuItemInteraction opens.</summary>
    static void Play(params QuestSystem.Task[] tasks)
    {
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("Gameplay", () =>
        {
            Scenes.Gameplay(tasks);
            GameObject ui = Scenes.Child(GameObject.Find("Canvas"), "PianoUI");
            var keys = ui.AddComponent<PianoManager>();
            keys.Source = ui.AddComponent<AudioSource>();
            keys.PianoNodes = new AudioClip[8];
            for (int i = 1; i <= 8; i++)
            {
                int key = i;
                keys.PianoNodes[i - 1] = Engine.BlankClip("Note" + i);
                Scenes.Child(ui, "Key" + i).AddComponent<Button>().onClick.AddListener(() => keys.PlayPiano(key));
            }
            Scenes.Child(ui, "Back").AddComponent<Button>().onClick.AddListener(keys.BackButton);
            GameObject prompt = Scenes.Child(ui, "Prompt");
            prompt.tag = "KeyToPlay";
            prompt.AddComponent<Text>().text = "A";
            Object.FindObjectOfType<MenuItemInteraction>().PianoUi = ui;
            ui.SetActive(false);
        });
        Scenes.Boot();
        Engine.LoadScene("Gameplay");
        Engine.Run(0.5f);
    }


    /// <summary>Walks past grandpa to the piano and presses Use; gives the prompt.</summary>
    static Text SitAtPiano(bool task = true)
    {
        Play(Piano(task), StartTasks()[1]);
        Engine.SetAxis("Vertical", 1);
        Assert.True(RunUntil(() => GameObject.Find("use") != null, 10));
        Engine.SetAxis("Vertical", 0);
        Assert.True(Scenes.Tap("use"));
        Assert.True(GameObject.Find("Chair").activeSelf);
        return GameObject.Find("Prompt").GetComponent<Text>();
    }

    /// <summary>Presses the prompted key, or the one after it.</summary>
    static void Press(Text prompt, bool right)
    {
        int key = "CDEFGAB".IndexOf(prompt.text) + 1;
        Assert.True(Scenes.Tap("Key" + (right ? key : key % 7 + 1)));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FourKeysShowTheResultAndCompleteTheTaskOnce(bool right)
    {
        Text prompt = SitAtPiano();
        Assert.Equal("A", prompt.text);
        for (int i = 0; i < 4; i++) Press(prompt, right || i < 3);
        Assert.Equal(right ? "Correct" : "Wrong", prompt.text);
        Assert.True(RunUntil(() => CurrentTask == "GoToTennisCourt(Clone)", 6));
        Assert.Null(GameObject.Find("PianoUI"));
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(5);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
    }

    /// <summary>Back does nothing before the fourth key; after it, Back ends the piano, and the pending end
    /// does not complete the task a second time.</summary>
    [Fact]
    public void BackAfterTheFourthKeyEndsThePianoOnce()
    {
        Text prompt = SitAtPiano();
        for (int i = 0; i < 3; i++) Press(prompt, true);
        Assert.True(Scenes.Tap("Back"));
        Assert.NotNull(GameObject.Find("PianoUI"));
        Press(prompt, true);
        Assert.True(Scenes.Tap("Back"));
        Assert.Null(GameObject.Find("PianoUI"));
        Engine.Run(8);
        Assert.Equal("GoToTennisCourt(Clone)", CurrentTask);
        Assert.DoesNotContain("Level 29 complete", Engine.Log);
    }

    /// <summary>The free piano (PlayPiano): keys play at any time and Back closes it, with no task to complete.</summary>
    [Fact]
    public void BackClosesTheFreePiano()
    {
        SitAtPiano(false);
        Assert.True(Player.GetComponent<PlayerController>().isBusy);
        Assert.True(Scenes.Tap("Key3"));
        Assert.True(Scenes.Tap("Back"));
        Assert.Null(GameObject.Find("PianoUI"));
        Assert.Null(GameObject.Find("Chair"));
        Assert.False(Player.GetComponent<PlayerController>().isBusy);
        Engine.Run(4);
        Assert.Equal("PianoRoom(Clone)", CurrentTask);
    }
}
