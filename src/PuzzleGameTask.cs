using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleGameTask : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartChat()
    {
        GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(Chat("Hello there, am I talking to Mr. Brown?", 0f));
        StartCoroutine(Chat("Yes, that's me. Can I know whom I'm talking to?", 3.5f));
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        Invoke("PlayGame", 7f);
    }

    /// <summary>
    /// Each line runs as its own coroutine, so both start at once and only the delay sets their
    /// order.
    /// </summary>
    IEnumerator Chat(string text, float time)
    {
        yield return new WaitForSeconds(time);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, text);
    }

    void PlayGame()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        Instantiate(Resources.Load("Games/PuzzleGame"));
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PUZZLEGAMESOUND);
    }

    public void EndGame()
    {
        StartCoroutine(Chat("Very well. I am talking from the Police Station.", 0f));
        StartCoroutine(Chat("I wanted to talk to you regarding the robbery you reported. ", 3.5f));
        Invoke("EndTask", 7f);
    }

    void EndTask()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
