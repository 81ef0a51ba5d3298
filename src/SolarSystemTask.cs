using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SolarSystemTask : MonoBehaviour
{
    public GameObject Glow;

    public void StartChat()
    {
        Glow.SetActive(false);
        FindObjectOfType<PlayerController>().isBusy = true;
        FindObjectOfType<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0f);
        // Disabling the trigger stops the scene from starting a second time.
        GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<ObjectiveManager>.Instance.ObjectiveText.text = "Help the boy with his science homework";

        StartCoroutine(Chat("Please help me with my science homework. ", 0f));
        StartCoroutine(Chat("Sure.", 3.5f));
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        Invoke("PlayGame", 7f);
    }

    IEnumerator Chat(string text, float time)
    {
        yield return new WaitForSeconds(time);
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, text);
    }

    void PlayGame()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        Instantiate(Resources.Load("Games/SolarSystem"));
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SOLARSYSTEMSOUND);
    }


    public void EndGame()
    {
        StartCoroutine(Chat("Thankyou so much.", 0f));
        StartCoroutine(Chat("You are the best.", 3.5f));
        Invoke("EndTask", 7f);
    }

    void EndTask()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
