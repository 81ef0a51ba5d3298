/*
 * Times a pipe puzzle and decides its outcome. Start fits the background to the screen, hides the
 * menu bar and counts the path tiles. Each frame, Update refreshes the progress and time bars from
 * every PipeObject child and ends the game once all tiles connect or time runs out. After a delay
 * the menu bar is restored and the result goes to FixPipe, or to Level15_Electricity when no
 * FixPipe exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class PipeTaskCompletion : MonoBehaviour
{
	public Vector2 refRes;

	public Transform puzzleBg;

	private PipeObject[] pipeObjects;

	public float TotalTime = 3f;

	public Image timeFill;

	public Image progressFill;

	private int PathPipeCount;

	private float timeRemain;

	private bool endtask;

	public ParticleSystem WinParticles;

	private void Start()
	{
		// This is the screen aspect divided by the reference aspect. With refRes 1920x1080 on a
		// 2400x1080 screen it is 1.25, stretching the background horizontally.
		float widthScale = Screen.width * refRes.y / (refRes.x * Screen.height);
		puzzleBg.localScale = new Vector3(widthScale, 1f, 1f);
		if (GameObject.FindWithTag("MenuBar"))
		{
			CanvasGroup menuBar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
			menuBar.alpha = 0f;
			menuBar.interactable = false;
			menuBar.blocksRaycasts = false;
			_Debug.LogError("Disable Canvas groupr ... ");
		}
		// TotalTime is given in minutes and becomes seconds here, so the default 3 gives 180.
		// Start must therefore run only once.
		TotalTime *= 60f;
		timeRemain = TotalTime;
		pipeObjects = GetComponentsInChildren<PipeObject>();
		for (int i = 0; i < pipeObjects.Length; i++)
		{
			if (pipeObjects[i].isPartOfPath)
			{
				PathPipeCount++;
			}
		}
	}

	private void Update()
	{
		if (endtask)
		{
			return;
		}
		bool allConnected = true;
		int connectedCount = 0;
		for (int i = 0; i < pipeObjects.Length; i++)
		{
			// PipeObject reports tiles off the path as connected, so allConnected depends on the
			// path tiles, and connectedCount counts only those.
			if (!pipeObjects[i].isConnected)
			{
				allConnected = false;
			}
			else if (pipeObjects[i].isPartOfPath)
			{
				connectedCount++;
			}
		}
		if (progressFill)
		{
			progressFill.fillAmount = (float)connectedCount / PathPipeCount;
		}
		if (timeFill)
		{
			timeFill.fillAmount = timeRemain / TotalTime;
		}
		// Win is checked before timeout, so connecting on the frame time runs out still wins.
		// endtask stops either outcome from firing again.
		if (allConnected)
		{
			endtask = true;
			EndMiniGame(true);
		}
		else if (timeRemain <= 0f)
		{
			endtask = true;
			EndMiniGame(false);
		}
		if (timeRemain > 0f)
		{
			timeRemain -= Time.deltaTime;
		}
	}

	private void EndMiniGame(bool won)
	{
		// Disables every PipeObject in the scene, and then this component, before the delayed
		// report.
		foreach (PipeObject pipeObject in FindObjectsOfType<PipeObject>())
		{
			pipeObject.enabled = false;
		}
		enabled = false;
		if (won)
		{
			// A win waits 4 seconds while the particles play, and a loss reports after 2.
			Invoke("EndWon", 4f);
			WinParticles.Play();
		}
		else
		{
			Invoke("EndLost", 2f);
		}
	}

	private void EndWon()
	{
		if (GameObject.FindWithTag("MenuBar"))
		{
			_Debug.LogError("Enable Canvas groupr ... ");
			CanvasGroup menuBar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
			menuBar.alpha = 1f;
			menuBar.interactable = true;
			menuBar.blocksRaycasts = true;
		}
		gameObject.SetActive(false);
		if (FindObjectOfType<FixPipe>())
		{
			FindObjectOfType<FixPipe>().EndTaskWon();
		}
		else if (FindObjectOfType<Level15_Electricity>())
		{
			FindObjectOfType<Level15_Electricity>().EndTaskWon();
		}
	}

	private void EndLost()
	{
		if (GameObject.FindWithTag("MenuBar"))
		{
			_Debug.LogError("Enable Canvas groupr ... ");
			CanvasGroup menuBar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
			menuBar.alpha = 1f;
			menuBar.interactable = true;
			menuBar.blocksRaycasts = true;
		}
		gameObject.SetActive(false);
		if (FindObjectOfType<FixPipe>())
		{
			FindObjectOfType<FixPipe>().EndTaskLost();
		}
		else if (FindObjectOfType<Level15_Electricity>())
		{
			FindObjectOfType<Level15_Electricity>().EndTaskLost();
		}
	}
}
