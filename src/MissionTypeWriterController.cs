/*
 * Types a mission description into a Text one character at a time, then calls QuestSystem.ActiveUI
 * and destroys its own object. Start hides the canvas of every other instance found, and
 * onBtnClick stops the typing and hides the canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionTypeWriterController : MonoBehaviour
{

    [SerializeField]
    Text levelPrintText;

    string[] LEVEL_DESCRIPTION;

    // Use this for initialization
    void Start()
    {
        // Every instance runs this, and each one hides all entries except the first in the array
        // returned.
        MissionTypeWriterController[] otherLevelText = FindObjectsOfType<MissionTypeWriterController>();
        for (int i = 0; i < otherLevelText.Length; i++)
        {
            if (i == 0)
                continue;
            otherLevelText[i].onBtnClick();
        }
        closeButton.SetActive(false);
    }

    public GameObject closeButton;
    
    public IEnumerator TypeWriter(string stringlevelText)
    {
        int index = 0;
        string stringText = "";
        // An empty description hides the canvas immediately.
        if (stringlevelText == string.Empty)
        {
            onBtnClick();
        }
        while (index < stringlevelText.Length)
        {
            stringText += stringlevelText[index++];
            levelPrintText.text = stringText;

            yield return new WaitForSeconds(0.05f);

        }

        // After the last character there is a 1-second pause before the quest UI is activated.
        yield return new WaitForSeconds(1f);
        FindObjectOfType<QuestSystem>().ActiveUI();
        if (gameObject)
        {
            Destroy(gameObject);
        }

    }
    public void onBtnClick()
    {
        StopAllCoroutines();
        GetComponent<Canvas>().enabled = false;
    }
}
