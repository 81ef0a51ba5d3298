/*
 * Runs a tennis match between the player and an NPC. Start clears traffic and crowd objects,
 * places the player and zeroes the scores. StartGamePlay runs a countdown kept going by Invoke,
 * and at its end the NPC serves. Boundary triggers call OnBallCollideWithWall, which scores the
 * point through UpdateScore and restarts the countdown until one side has won.
 */
using UnityEngine;
using UnityEngine.UI;

public class TennisGameManager : MonoBehaviour
{

    public BallLauncher launcher;
    public Text countText;
    public Text PlayerScore_Text;
    public Text NPCScore_Text;
    public GameObject ReStartPanel;
    public GameObject StartPanel;
    public GameObject PlayUI;
    public TennisPlayController NPC_Controller;
    public TennisPlayController Player_Controller;
    public Text WinnerNext;
    /// <summary>
    /// Static, so the scores are shared by every instance. Start and RestartGame reset them.
    /// </summary>
    public static int PlayerScore;
    public static int NPCScore;
    private bool isGameEnd;
    private int count;
    public Transform PlayerPosition;
    private Canvas UICanvas;
    private bool isPlayerWin;
    public GameObject tennisUI;
    // Start is called before the first frame update
    void Start()
    {
        // The traffic spawner is moved far away at once, and DisableITS deactivates it and the
        // population objects one second later.
        FindObjectOfType<ITSCarSpawnerController>().transform.position = Vector3.right * 5000f;
        Invoke("DisableITS", 1f);
        isPlayerWin = false;
        FindObjectOfType<PlayerController>().transform.position = PlayerPosition.position;
        UICanvas = SingletonForScripts<References>.Instance.GamePlayUI.GetComponentInParent<Canvas>();
        isGameEnd = false;
        SingletonForScripts<References>.Instance.GamePlayUI.transform.GetComponentInParent<Canvas>().enabled = true;
        PlayerScore = NPCScore = 0;
        FindObjectOfType<SoundManager>().GetComponent<AudioSource>().volume = 0.2f;
    }
    private void DisableITS()
    {
        GameObject iTSManager = GameObject.Find("iTSManager");
        if (iTSManager)
        {
            iTSManager.SetActive(false);
        }
        ITSCarSpawnerController spawner = FindObjectOfType<ITSCarSpawnerController>();
        if (spawner)
        {
            spawner.gameObject.SetActive(false);
        }

        PopulationManager populationManager = FindObjectOfType<PopulationManager>();
        if (populationManager)
        {
            populationManager.gameObject.SetActive(false);
        }
        // Pending Invoke calls on each NPCPopulation are cancelled before it is deactivated.
        NPCPopulation[] p = FindObjectsOfType<NPCPopulation>();
        for (int i = 0; i < p.Length; i++)
        {
            p[i].CancelInvoke();
            p[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Keeps the gameplay canvas hidden on every frame. Start enables it, and the first Update
    /// disables it again.
    /// </summary>
    void Update()
    {
        if (UICanvas.enabled)
        {
            UICanvas.enabled = false;
        }
    }

    public void StartGamePlay()
    {

        count = 3;
        StartCount();
        isGameEnd = false;
        PlayUI.SetActive(false);
        StartPanel.SetActive(false);
        ReStartPanel.SetActive(false);
        countText.gameObject.SetActive(true);
        NPC_Controller.targetX = NPC_Controller.targetStartPosition.position.x;
        Player_Controller.targetX = Player_Controller.targetStartPosition.position.x;
    }

    public void RestartGame()
    {
        NPCScore = 0;
        PlayerScore = 0;
        NPCScore_Text.text = NPCScore + string.Empty;
        PlayerScore_Text.text = PlayerScore + string.Empty;
        isGameEnd = false;
        isPlayerWin = false;
        StartGamePlay();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:RestartTennis");
    }
    public void PauseGame()
    {
        FindObjectOfType<MenuManager>().OnButtonPress("Pause");
    }
    /// <summary>
    /// Hides the tennis UI and reports the result to QuestSystem. isPlayerWin is true only after
    /// the player has won.
    /// </summary>
    public void Continue()
    {
        tennisUI.SetActive(false);
        FindObjectOfType<QuestSystem>().TaskComplete(isPlayerWin);
    }

    /// <summary>
    /// Trace from count 3: it shows "3", "2", "1" and "0" one second apart. After "0" the count
    /// becomes -1, so the countdown text is hidden, the play UI appears and the NPC serves.
    /// </summary>
    void StartCount()
    {
        countText.text = string.Empty + count;
        count--;
        if (count >= 0)
        {
            Invoke("StartCount", 1);
        }
        else
        {
            PlayUI.SetActive(true);
            countText.gameObject.SetActive(false);
            NPC_Controller.RestartGame();
        }

    }

    void UpdateScore()
    {
        // TowardMom false gives the point to the player, true gives it to the NPC.
        if (launcher.TowardMom == false)
        {
            PlayerScore += 1;
        }
        else
        {
            NPCScore += 1;
        }

        // Every controller's hit window is closed so no swing carries into the next rally.
        TennisPlayController[] contr = FindObjectsOfType<TennisPlayController>();
        foreach (TennisPlayController p in contr)
        {
            p.startHitDetect = false;
        }

        // A side needs at least 6 points and a lead of 2. For example, 6–4 wins, 6–5 does not, and
        // 7–5 does.
        if (PlayerScore >= 6 && PlayerScore - NPCScore >= 2)
        {
            isGameEnd = true;
            WinnerNext.text = "You Win";
            ReStartPanel.SetActive(true);
            StartPanel.SetActive(false);
            PlayUI.SetActive(false);
            isPlayerWin = true;
        }
        else if (NPCScore >= 6 && NPCScore - PlayerScore >= 2)
        {
            isGameEnd = true;
            WinnerNext.text = "You Lose";
            ReStartPanel.SetActive(true);
            StartPanel.SetActive(false);
            PlayUI.SetActive(false);
        }
        NPCScore_Text.text = NPCScore + string.Empty;
        PlayerScore_Text.text = PlayerScore + string.Empty;

    }

    /// <summary>
    /// Scores first, then starts a new countdown only while no side has won. After a win the
    /// restart panel stays up instead.
    /// </summary>
    public void OnBallCollideWithWall()
    {
        UpdateScore();
        if (isGameEnd == false)
        {
            StartGamePlay();
            NPC_Controller.targetX = NPC_Controller.targetStartPosition.position.x;
            Player_Controller.targetX = Player_Controller.targetStartPosition.position.x;
        }

    }
}
