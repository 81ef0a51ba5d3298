/*
 * Runs a timed outfit-picking step. Start hides the menu bar's first child and the player's arrow,
 * turns off the main camera when References exists, and dresses the baby in the first material.
 * Four seconds later the canvas group is shown and made clickable. SelectClothes swaps the
 * material and the highlight, and ConformClothes saves the choice and runs WinLose. WinLose
 * reports the quest task and undoes what Start changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DressChange : MonoBehaviour
{
    public GameObject dressingCam;
    public CanvasGroup canvasGroup;
    public Material[] dressMat;
    public SkinnedMeshRenderer baby;
    public GameObject[] selectionSprite;
    public RectTransform[] clothSelectionBtns;

    GameObject Player;
    int selectedColth;
    bool callOnce = true;
    // Start is called before the first frame update
    void Start()
    {
        // Invoked by string name, so renaming StartChangingClothes silently breaks the delayed UI
        // reveal.
        Invoke("StartChangingClothes", 4f);

        GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);

        Player = GameObject.FindGameObjectWithTag("Player");
        Player.GetComponent<PlayerController>().arrowMesh.SetActive(false);

        if (References.Instance != null)
        {
            References.Instance.mainCam.GetComponent<Camera>().enabled = false;
        }

        // dressMat needs at least one entry; index 0 also matches selectedColth's default, so
        // confirming without picking saves 0.
        baby.material = dressMat[0];

    }

    void StartChangingClothes()
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// selectionNumb indexes both dressMat and selectionSprite, so the two arrays must line up in
    /// length and order; an out-of-range number throws.
    /// </summary>
    public void SelectClothes(int selectionNumb)
    {
        foreach (var i in selectionSprite)
        {
            i.SetActive(false);
        }

        baby.material = dressMat[selectionNumb];
        selectionSprite[selectionNumb].SetActive(true);
        selectedColth = selectionNumb;

        SoundManager.Instance.PlaySound(GameManager.SoundState.BABYGIGGLE);
    }

    public void ConformClothes()
    {
        // The chosen index persists under the "SwimSuit" key; Save writes it to disk immediately.
        PlayerPrefs.SetInt("SwimSuit", selectedColth);
        PlayerPrefs.Save();

        StartCoroutine(WinLose(true, 0));
    }

    IEnumerator WinLose(bool win, float time = 2.0f)
    {
        yield return new WaitForSeconds(time);
        // After the first run, callOnce makes later confirms do nothing, so the task is reported
        // and the scene restored only once.
        if (callOnce)
        {
            callOnce = false;
            SoundManager.Instance.StopSoundLoop();
            if (win == true)
            {
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            }
            else
            {
                FindObjectOfType<QuestSystem>().TaskComplete(false);
            }

            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            if (References.Instance != null)
            {
                References.Instance.mainCam.GetComponent<Camera>().enabled = true;
            }

            Player.GetComponent<PlayerController>().arrowMesh.SetActive(true);
            GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(true);

            dressingCam.SetActive(false);

        }

    }
}
