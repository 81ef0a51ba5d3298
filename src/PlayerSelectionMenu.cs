/*
 * Runs the outfit selection screen. Each index selects a texture, a lock overlay and a selection
 * marker from parallel arrays, and UserPrefs.playerUnlockArray marks which indices are unlocked.
 * Selecting an outfit previews its texture even when it is locked and toggles the play and locked
 * buttons. A rewarded video unlocks the current index and saves it. Play and Back destroy the menu
 * found by tag and load the next screen from Resources.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerSelectionMenu : MonoBehaviour
{
	public Texture[] playersTextures;
	public GameObject[] lockedImages, selectedImages;
	public RectTransform clothArea;
	public GameObject playBtn, lockedBtn;
	[HideInInspector]
	public int currentPlayer;
	Animator myAnime;
	SkinnedMeshRenderer playerMesh;

	private void Start()
	{
		// The animator and the mesh are found by the Finish and Respawn tags. playerMesh is used
		// below without a check, so the Respawn object must exist.
		if (GameObject.FindGameObjectWithTag("Finish"))
			myAnime = GameObject.FindGameObjectWithTag("Finish").GetComponent<Animator>();

		if (GameObject.FindGameObjectWithTag("Respawn"))
			playerMesh = GameObject.FindGameObjectWithTag("Respawn").GetComponent<SkinnedMeshRenderer>();

		currentPlayer = 0;
		// The main map and the emission map get the same texture.
		playerMesh.material.SetTexture("_MainTex", playersTextures[currentPlayer]);
		playerMesh.material.SetTexture("_EmissionMap", playersTextures[currentPlayer]);
		SetClothes();
	}

	private void DisableAllSelectedImages()
	{
		foreach (GameObject item in selectedImages)
		{
			item.SetActive(false);
		}
	}

	void SetClothes()
	{
		// Only hides overlays for unlocked indices; lockedImages must be at least as long as the
		// unlock array.
		for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
		{
			if (UserPrefs.playerUnlockArray[i])
			{
				lockedImages[i].SetActive(false);
			}
		}
	}

	public void UpBtn()
	{
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);

		// Moves in steps of 200 while y is above -705, so from -700 it goes to -900 and then
		// stops.
		if (clothArea.anchoredPosition.y > -705)
		{
			clothArea.anchoredPosition = new Vector2(clothArea.anchoredPosition.x, clothArea.anchoredPosition.y - 200);
		}
	}
	public void DownBtn()
	{
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);

		// Mirrors UpBtn: from 600 it goes to 800, then stops because 800 is not below 685.
		if (clothArea.anchoredPosition.y < 685)
		{
			clothArea.anchoredPosition = new Vector2(clothArea.anchoredPosition.x, clothArea.anchoredPosition.y + 200);
		}
	}

	public void SelectCloth(int clothNumber)
	{
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
		myAnime.SetTrigger("ChangeClothes");
		currentPlayer = clothNumber;
		playerMesh.material.SetTexture("_MainTex", playersTextures[currentPlayer]);
		playerMesh.material.SetTexture("_EmissionMap", playersTextures[currentPlayer]);
		if (UserPrefs.playerUnlockArray[currentPlayer])
		{
			lockedBtn.SetActive(false);
			lockedImages[currentPlayer].SetActive(false);
			playBtn.SetActive(true);
		}
		else
		{
			lockedBtn.SetActive(true);
			lockedImages[currentPlayer].SetActive(true);
			playBtn.SetActive(false);
		}

		DisableAllSelectedImages();
		selectedImages[currentPlayer].SetActive(true);
		// Indices in the event names are 1-based.
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:TaptoUnlock:" + (currentPlayer + 1));
	}


	public void PlayGame()
	{
		// Saves the chosen index before the menu is destroyed.
		UserPrefs.currentPlayer = currentPlayer;
		UserPrefs.Save();
		if (GameObject.FindWithTag("PlayerSelectionMenu"))
		{
			Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
		}
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:SelectedCloth:" + (currentPlayer + 1));
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Play");
		Instantiate(Resources.Load("ui_winterStory/winterStory_levelselect"));
	}
	public void Back()
	{
		if (GameObject.FindWithTag("PlayerSelectionMenu"))
		{
			Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
		}
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUTTONCLICKSOUND);
		Instantiate(Resources.Load("ui_winterStory/mainMenu_winter"));
	}
	public void WatchVideo()
	{

		if (!GameObject.FindWithTag("LockedLevelScriptCoinVideo"))
		{
			Instantiate(Resources.Load("ui_winterStory/unlock_level_winterstory"));
		}
		// The reward argument is ignored; the callback unlocks whichever index is current when it
		// runs.
		SingletonForScripts<AdsManager>.Instance.ShowRewardedVideo(reward => UnlockedSelectedPlayer());
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:VideoBtnClick:"+ (currentPlayer + 1));
	}

	public void UnlockedSelectedPlayer()
	{
		UserPrefs.playerUnlockArray[currentPlayer] = true;
		UserPrefs.Save();
		lockedBtn.SetActive(false);
		lockedImages[currentPlayer].SetActive(false);
		playBtn.SetActive(true);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection:Unlocked:" + (currentPlayer + 1));
	}
}
