/*
 * Runs a timed pet-picking step. Start hides the menu bar's first child and the player's arrow,
 * turns off the main camera when References exists, and shows the first pet. Four seconds later
 * the canvas group becomes visible and clickable. SelectPet shows one pet and its highlight, and
 * ConformPet saves the index and runs WinLose. WinLose reports the quest task and reverses Start's
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetSelect : MonoBehaviour
{
    public GameObject petCam;
    public CanvasGroup canvasGroup;
    public GameObject[] pets;
    public GameObject[] selectionSprite;
    public RectTransform[] petSelectionBtns;

    GameObject Player;
    int selectedPet;
    bool callOnce = true;
    // Start is called before the first frame update
    void Start()
    {
        // Called by string name, so StartSelectingPet must keep this exact name.
        Invoke("StartSelectingPet", 4f);

        GameObject.FindGameObjectWithTag("MenuBar").transform.GetChild(0).gameObject.SetActive(false);

        Player = GameObject.FindGameObjectWithTag("Player");
        Player.GetComponent<PlayerController>().arrowMesh.SetActive(false);

        if (References.Instance != null)
        {
            References.Instance.mainCam.GetComponent<Camera>().enabled = false;
        }

        // Only index 0 is switched on here; other pets keep their scene state until SelectPet
        // hides all of them.
        pets[0].SetActive(true);

    }

    void StartSelectingPet()
    {
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// selectionNumb indexes both pets and selectionSprite, so these arrays must match in length
    /// and order; out of range throws.
    /// </summary>
    public void SelectPet(int selectionNumb)
    {
        foreach (var i in pets)
        {
            i.SetActive(false);
        }

        foreach (var i in selectionSprite)
        {
            i.SetActive(false);
        }

        pets[selectionNumb].SetActive(true);
        selectionSprite[selectionNumb].SetActive(true);
        selectedPet = selectionNumb;

        SoundManager.Instance.PlaySound(GameManager.SoundState.PUPPY);
    }

    public void ConformPet()
    {
        // selectedPet defaults to 0, matching the pet shown at Start, and is stored under
        // "SelectedPet".
        PlayerPrefs.SetInt("SelectedPet", selectedPet);
        PlayerPrefs.Save();

        StartCoroutine(WinLose(true, 0));
    }

    IEnumerator WinLose(bool win, float time = 2.0f)
    {
        yield return new WaitForSeconds(time);
        // callOnce makes repeated confirms harmless: only the first completed wait reports the
        // task and restores cameras and UI.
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

            petCam.SetActive(false);

        }

    }
}
