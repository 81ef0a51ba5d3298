/*
 * Runs the cutscene scene. Start restores normal time, hides the story paper and chooses by
 * Constants.selectedLevel. Level 0 activates the first cutscene object, levels 1 through 24 go
 * straight to loading screen 2, and any other value does nothing. The other public methods are not
 * called within this class, apart from LoadNextLevel. They fade the layer, type the story text, or
 * load the next level or the main menu, playing a click sound where a button is involved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutSceneManager : MonoBehaviour {
    public Animator CutSceneLayer;
    public GameObject[] CutScene;
    public GameObject StoryLinePaper;
    public Text StoryLineTxt;
    public Text TheENd;
    public Button SkipBtn;
    // Use this for initialization

    public void Start () {
        // Resetting timeScale lets the animator and the WaitForSeconds delays in TypeWriter run
        // even if an earlier scene left time paused.
        Time.timeScale = 1.0f;
        StoryLinePaper.SetActive(false);
        PlayCutScene();
    }
	
    public void FadeOut()
    {
        // Integer division groups levels by three, so level 7 logs "GamePlay:Stage:2".
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Stage:" + Constants.selectedLevel / 3);
        CutSceneLayer.SetTrigger("fadeOut");
    }
    public void LoadNextLevel()
    {

       SingeltonBase<GameManager>.Instance.LoadLoadingScreen(2);
	}

    public void LoadMainMenu()
    {
        SingeltonBase<GameManager>.Instance.LoadLoadingScreen(1);
    }
    public void LoadStoryText()
    {
        StoryLinePaper.SetActive(true);

        // The first story entry is always shown, whatever level is selected.
        StartCoroutine(TypeWriter(Constants.StoryLine[0]));
    }
    void PlayCutScene()
    {
        switch (Constants.selectedLevel) {
            case 0:
                CutScene[0].SetActive(true);
                break;
            case 1:
                LoadNextLevel();
                break;
        	case 2:
                LoadNextLevel();
        		break;
            case 3:
                LoadNextLevel();
        		break;
        	case 4:
                LoadNextLevel();
        		break;
    		case 5:
                LoadNextLevel();
        		break;
        	case 6:
                LoadNextLevel();
        		break;
        	case 7:
                LoadNextLevel();
        		break;
            case 8:
                LoadNextLevel();
        		break;
        	case 9:
                LoadNextLevel();
        		break;
    		case 10:
                LoadNextLevel();
        		break;
        	case 11:
                LoadNextLevel();
        		break;
        	case 12:
                LoadNextLevel();
        		break;
        	case 13:
                LoadNextLevel();
        		break;
        	case 14:
                LoadNextLevel();
        		break;
        	case 15:
                LoadNextLevel();
        		break;
        	case 16:
                LoadNextLevel();
        		break;
        	case 17:
                LoadNextLevel();
        		break;
        	case 18:
                LoadNextLevel();
        		break;
        	case 19:
                LoadNextLevel();
        		break;
        	case 20:
                LoadNextLevel();
        		break;
        	case 21:
                LoadNextLevel();
        		break;
        	case 22:
                LoadNextLevel();
        		break;
            case 23:
                LoadNextLevel();
        		break;
            case 24:
                LoadNextLevel();
        		break;
        }
    }
    void showTheEnd()
    {
        TheENd.gameObject.SetActive(true);
    }
    /// <summary>
    /// Adds one character every 0.065 seconds, so a 40-character text takes about 2.6 seconds,
    /// followed by a final 2-second wait that triggers nothing.
    /// </summary>
    IEnumerator TypeWriter(string stringlevelText)
    {
        int index = 0;
        string str = string.Empty;
        while (index < stringlevelText.Length)
        {
            str += stringlevelText[index++];
            StoryLineTxt.text = str;
            yield return new WaitForSeconds(0.065f);

        }
        yield return new WaitForSeconds(2f);
    }
    public void Skip()
    {
        // Disabling the button first keeps a second click from starting another load.
        SkipBtn.interactable = false;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
        LoadNextLevel ();
    }
    public void Continue()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
    }

}
