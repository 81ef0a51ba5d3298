/*
 * Runs one level as an ordered list of tasks. Awake collects each task's camera points from its
 * prefab, and a moment later the first task prefab is spawned and the player is created at its
 * start point. Each task shows its text through a typewriter object while a separate camera steps
 * through the task's viewpoints, then hands control back to the main camera. Gameplay code reports
 * each finished task through TaskComplete, which advances taskNumber. It then either spawns the
 * next task after a pause or ends the level with a final camera shot and a complete or failed
 * display. The menu bar is hidden during these camera sequences and shown again by ActiveUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


#region DATA Structure
public class QuestSystem : MonoBehaviour
{
    #region Public Classes
    [System.Serializable]
    public class Mission
    {
        /// <summary>
        /// Index into References.playerPositions; initPlayerForLevel copies that transform onto the
        /// spawned player.
        /// </summary>
        public int startPositionIndex;

        public PlayerTypes current_player = PlayerTypes.Boy;

        public Task[] LevelTask;
        
        /// <summary>
        /// Yields 0 for a null or empty LevelTask. CheckMissionComplete treats taskNumber reaching
        /// this count as the end of the mission.
        /// </summary>
        public int NumberOfTask
        {
            get
            {
                if (LevelTask == null || LevelTask.Length == 0)
                    return 0;

                return LevelTask.Length;
            }
        }
    }
    [System.Serializable]
    public class Task
    {
        public GameObject TaskPrefab;
        public string TaskText;
        /// <summary>
        /// Filled by FillAlldata with the prefab's CamPosition1 to CamPosition3 children, in that
        /// order, and visited one by one by showCam.
        /// </summary>
        [HideInInspector]
        public List<Transform> CamPosition;
        /// <summary>
        /// The shot CheckMissionComplete shows after the task ends; FillAlldata falls back to
        /// CamPosition1 when the prefab has no finalCam child.
        /// </summary>
        [HideInInspector]
        public Transform finalCam;
    }
    #endregion
    #region Public Variables

    /// <summary>
    /// The spawned instance of the active task's prefab; ResetAll destroys it before the next one
    /// is created.
    /// </summary>
    public GameObject currentTask;
    public GameObject MissionDiscription;
    public Camera CamShow;
    /// <summary>
    /// When true, a failed task that is not the last shows the failed display and steps taskNumber
    /// back so RestartCurrentTask replays it.
    /// </summary>
    public bool ShowTaskFailPanel;
    public bool isTaskFail;
    /// <summary>
    /// Set once the last task is reported, so a repeated report cannot run the completion sequence
    /// a second time.
    /// </summary>
    public bool isMissionCompleted;

    public delegate void InitializeDone();
    /// <summary>
    /// Raised by every ShowMission call, after the task prefab and, on the first task, the player
    /// have been created.
    /// </summary>
    public static event InitializeDone onInitializeDone;
    public bool showTaskOnStart = true;

    #endregion
    #region Private Variables
    GameObject MissionDisc;
    GameObject player;
    #endregion
    #region Array Classes
    /// <summary>
    /// Indexed by Constants.newLevelOrder, while Constants.selectedLevel drives saving, analytics
    /// and the per-level special cases.
    /// </summary>
    public Mission[] AllLevels;
   
    
    #endregion

    #region Data Type Variables

    /// <summary>
    /// Zero-based index of the task being played. TaskComplete increments it before checking, so
    /// after the last task it equals NumberOfTask.
    /// </summary>
    int taskNumber;
    #endregion
   
    #region MonoBehaviour Callbacks
    void Awake()
    {
        SingletonForScripts<AdsManager>.Instance.RequestForAd();
        // Invoke and WaitForSeconds in this component both run on scaled time and would stall at a
        // timeScale of zero.
        Time.timeScale = 1;
        taskNumber = 0;
        CamShow = GameObject.Find("Camshow").GetComponent<Camera>();
        CamShow.enabled = false;

        // Hidden by zero alpha and disabled interaction and raycasts rather than deactivation, so
        // FindWithTag can still reach it later in ActiveUI.
        if (GameObject.FindWithTag("MenuBar"))
        {
            CanvasGroup Menubar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            Menubar.alpha = 0f;
            Menubar.interactable = false;
            Menubar.blocksRaycasts = false;
        }

        // Must run before the first ShowMission, since showCam and CheckMissionComplete read the
        // CamPosition and finalCam values it fills.
        FillAlldata();
        Invoke("InitializeMissions", 0.1f);
        // Levels are reported one-based, so a selectedLevel of 0 is logged as 1.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart:" + (Constants.selectedLevel + 1));
        if (SingletonForScripts<References>.Instance != null)
        {
            // For these selectedLevel values, the family manager object is turned off.
            if (Constants.selectedLevel == 3
                || Constants.selectedLevel == 4
                || Constants.selectedLevel == 6
                || Constants.selectedLevel == 10
                || Constants.selectedLevel == 12
                || Constants.selectedLevel == 13
                || Constants.selectedLevel == 16
                || Constants.selectedLevel == 20
                || Constants.selectedLevel == 23)
                SingletonForScripts<References>.Instance.familyManager.SetActive(false);

        }

    }

    void InitializeMissions()
    {
        // False keeps ShowMission from playing the task text itself. With showTaskOnStart true,
        // OnStart still plays it; with it false, the first task starts with no text or camera
        // tour.
        ShowMission(false);
        // Looked up only after ShowMission, since on the first task the player is created inside
        // that call.
        player = GameObject.FindWithTag("Player");
    }
    #endregion
    #region Public Methods

    /// <summary>
    /// A Method to Start the Mission and Show First Task
    /// ---------------------------------------------------
    /// To Show the Mission Call this method
    /// ----------------------------------------------------
    /// </summary>

    private void OnStart()
    {
        // With showTaskOnStart true, every task's description and camera tour are shown here, and
        // only here.
        if (showTaskOnStart)
        {
            SowTaskTargets();
        }
    }

    public void ShowMission(bool callTask = true)
    {
        // Destroys the previous task instance, if any, and schedules the menu bar to reappear.
        ResetAll();
        //checking to play the level task string or not if not then just initalize the task (OnStart plays it when showTaskOnStart)
        if (callTask && !showTaskOnStart)
        {
            SowTaskTargets();
        }
        // taskNumber has already been advanced by TaskComplete, so after the first completion this
        // spawns LevelTask[1].
        currentTask = Instantiate(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskPrefab);
        // At the origin with no rotation, the instance keeps the same layout as the prefab whose
        // child transforms FillAlldata collected for the cameras.
        currentTask.transform.position = Vector3.zero;
        currentTask.transform.rotation = Quaternion.identity;
        // if in case player needs to initialized from given points; a restarted first task keeps the player already made
        if (taskNumber==0 && !player)
        {
            initPlayerForLevel(AllLevels[Constants.newLevelOrder]);
        }

        if (onInitializeDone != null)
        {
            onInitializeDone();
        }
        OnStart();
    }


    /// <summary>
    /// Spawns the mission's player from References.players, where Dad, Mom, Boy and Girl sit at
    /// indices 0 to 3.
    /// </summary>
    public void initPlayerForLevel(Mission mission)
    {
        GameObject playerObject = null;
        switch (mission.current_player)
        {
            case PlayerTypes.Dad:
                playerObject = Instantiate(SingletonForScripts<References>.Instance.players[0]);
                break;
            case PlayerTypes.Mom:
                playerObject = Instantiate(SingletonForScripts<References>.Instance.players[1]);
                break;
            case PlayerTypes.Boy:
                playerObject = Instantiate(SingletonForScripts<References>.Instance.players[2]);
                break;
            case PlayerTypes.Girl:
                playerObject = Instantiate(SingletonForScripts<References>.Instance.players[3]);
                break;
            // Any other player type is rewritten to Dad on the mission itself, and the method
            // calls itself again so the Dad prefab is spawned.
            default:
                mission.current_player = PlayerTypes.Dad;
                initPlayerForLevel(mission);
                break;
        }
        if (playerObject)
        {
            playerObject.transform.CopyTransform(SingletonForScripts<References>.Instance.playerPositions[mission.startPositionIndex]);
        }
        else
        {
            Debug.LogError("Player Not Found");
        }
        Debug.Log("Player's Current Coins: "+UserPrefs.coins);
    }

    /// <summary>
    /// Starts two coroutines on this component at the same time: the typewriter text on a fresh
    /// description object, and the camera tour.
    /// </summary>
    public void SowTaskTargets()
    {
        MissionDisc = Instantiate(MissionDiscription, Vector3.zero, Quaternion.identity);
        StartCoroutine(MissionDisc.GetComponent<MissionTypeWriterController>().TypeWriter(AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].TaskText));
        
        StartCoroutine(showCam());
    }

    /// <summary>
    /// Holds the tour camera on each viewpoint for two seconds, then two more before returning to
    /// the main camera and enabling the level's targets. Three viewpoints take 3 × 2 + 2 = 8
    /// seconds.
    /// </summary>
    IEnumerator showCam()
    {
        CamShow.enabled = true;
        for (int i=0;i< AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].CamPosition.Count;i++)
        {
            // A Lerp factor of 1 returns the target itself, so the camera jumps straight to the
            // viewpoint.
            CamShow.transform.position = Vector3.Lerp(CamShow.transform.localPosition, AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].CamPosition[i].localPosition, 1f);
            CamShow.transform.localEulerAngles = Vector3.Lerp(CamShow.transform.localEulerAngles, AllLevels[Constants.newLevelOrder].LevelTask[taskNumber].CamPosition[i].localEulerAngles, 1f);

            yield return new WaitForSeconds(2f);
        }
        yield return new WaitForSeconds(2f);
        CamShow.enabled = false;
        SingletonForScripts<References>.Instance.mainCam.GetComponent<Camera>().enabled = true;
        LevelTargets.Instance.EnableTarget();
    }

    /// <summary>
    /// Called after taskNumber has been advanced. When it equals the task count and the mission is
    /// not yet done, the level ends; otherwise the finished task's finalCam is shown and the next
    /// task follows three seconds later.
    /// </summary>
    void CheckMissionComplete()
    {
        
        if ((AllLevels[Constants.newLevelOrder].NumberOfTask == taskNumber) && isMissionCompleted == false)
        {
            if (GameObject.FindWithTag("MenuBar"))
            {
                CanvasGroup Menubar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                Menubar.alpha = 0f;
                Menubar.interactable = false;
                Menubar.blocksRaycasts = false;
            }
            // taskNumber - 1 is the task just finished: with three tasks, taskNumber is 3 here and
            // the final shot comes from LevelTask[2].
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber-1].finalCam)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
            }
            // Zeroing the motion value and marking the player busy keep the player still during
            // the final shot.
            player.GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
            player.GetComponent<PlayerController>().isBusy = true;

            isMissionCompleted = true;
            // The complete display appears four seconds later, but progress is saved right away.
            Invoke("MissionCompleteDisplay", 4f);
            SingeltonBase<GameManager>.Instance.SaveNextLevel(Constants.selectedLevel);
            FindObjectOfType<PlayerParticleSystem>().ShowHide("levelcomplete", true);
            SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelCompleted:" + (Constants.selectedLevel + 1));
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
            
        }
        else
        {
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
                if (GameObject.FindWithTag("MenuBar"))
                {
                    CanvasGroup Menubar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                    Menubar.alpha = 0f;
                    Menubar.interactable = false;
                    Menubar.blocksRaycasts = false;
                }
            }
            // ShowNextTask destroys this task through ResetAll, which also schedules the menu bar
            // to return.
            Invoke("ShowNextTask", 3f);
        }
        
    }


    /// <summary>
    /// Same flow as the parameterless overload, with complete choosing success or failure;
    /// isTaskFail keeps the last result.
    /// </summary>
    void CheckMissionComplete(bool complete)
    {
        isTaskFail = !complete;
        if ((AllLevels[Constants.newLevelOrder].NumberOfTask) == taskNumber && isMissionCompleted == false)
        {
            if (GameObject.FindWithTag("MenuBar"))
            {
                CanvasGroup Menubar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                Menubar.alpha = 0f;
                Menubar.interactable = false;
                Menubar.blocksRaycasts = false;
            }
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
            }
            player.GetComponent<PlayerController>().GetComponent<Animator>().SetFloat("motion", 0);
            player.GetComponent<PlayerController>().isBusy = true;
            isMissionCompleted = true;
            // Reaching the last task ends the mission either way; complete only picks between the
            // complete and failed displays.
            if (complete)
            {
                Invoke("MissionCompleteDisplay", 4f);
                SingeltonBase<GameManager>.Instance.SaveNextLevel(Constants.selectedLevel);

                if(FindObjectOfType<PlayerParticleSystem>())
                FindObjectOfType<PlayerParticleSystem>().ShowHide("levelcomplete", true);
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelComplete:" + (Constants.selectedLevel + 1));
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
            }
            else
            {
                Invoke("MissionFailedDisplay", 4f);
                SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
            }

        }
        else if (!complete && ShowTaskFailPanel)
        {
            Invoke("MissionFailedDisplay", 4f);
            CamShow.enabled = true;
            CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
            CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
            SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().Stop();
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.LEVELCOMPLETIONSOUND);
            // Steps back to the failed task so RestartCurrentTask respawns it. Failing
            // LevelTask[1] moves taskNumber from 2 back to 1.
            taskNumber--;
        }
        else
        {

            // Reached on success before the last task, or on a failure while ShowTaskFailPanel is
            // false, so that failure still moves on to the next task.
            if (AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam)
            {
                CamShow.enabled = true;
                CamShow.transform.position = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.position;
                CamShow.transform.localEulerAngles = AllLevels[Constants.newLevelOrder].LevelTask[taskNumber - 1].finalCam.localEulerAngles;
                if (GameObject.FindWithTag("MenuBar"))
                {
                    CanvasGroup Menubar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
                    Menubar.alpha = 0f;
                    Menubar.interactable = false;
                    Menubar.blocksRaycasts = false;
                }
            }
            
            Invoke("ShowNextTask", 3f);
        }
       
    }
    /// <summary>
    /// Also callable from the component's context menu in the editor.
    /// </summary>
    [ContextMenu("Restart Current")]
    public void RestartCurrentTask()
    {
        if (GameObject.FindWithTag("MenuBar"))
        {
            CanvasGroup Menubar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            Menubar.alpha = 0f;
            Menubar.interactable = false;
            Menubar.blocksRaycasts = false;
        }
        // Re-shows the task at the current taskNumber. After a failure, CheckMissionComplete has
        // already moved it back to the failed task.
        ShowNextTask();
    }

    void ShowNextTask()
    {
        if (Constants.selectedLevel == 9)
        {
            ShowMission();
        }
        else
        {
            ShowMission();
        }
        // Needs player to be set, which InitializeMissions does before any task can complete.
        player.GetComponent<InteractionManager>().DestroyOnNewTask();
    }

    /// <summary>
    /// Both displays are reached through Invoke, four seconds after the mission ends.
    /// </summary>
    void MissionCompleteDisplay()
    {
        
        SingeltonBase<GameManager>.Instance.LevelComplete();
        
    }
    void MissionFailedDisplay()
    {
        SingeltonBase<GameManager>.Instance.LevelFail();
    }
    /// <summary>
    /// A Task is Complete Call the Method when a Task Get Complete
    /// </summary>

    public void TaskComplete()
    {
        // taskNumber moves past the finished task before the check runs.
        taskNumber++;
        CheckMissionComplete();
    }


    public void TaskComplete(bool complete)
    {
        taskNumber++;
        CheckMissionComplete(complete);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Does nothing on the first task, when no instance exists yet. Otherwise the menu bar returns
    /// after 6.5 seconds for selectedLevel 0 with task index 1 next, or for selectedLevel 1 from
    /// the second task on, and after 3 seconds in every other case.
    /// </summary>
    void ResetAll()
    {    
        if (currentTask)
        {
            Destroy(currentTask.gameObject);
            CamShow.enabled = false;
            if (GameObject.FindWithTag("MenuBar"))
            {
                if (Constants.selectedLevel == 0 && taskNumber == 1)
                {
                    Invoke("ActiveUI", 6.5f);
                }
                else if (Constants.selectedLevel == 1 && taskNumber >0 )
                {
                    Invoke("ActiveUI", 6.5f);
                }
                else
                {
                    Invoke("ActiveUI", 3f);
                }
                
                
            }
            
        }
    }

    public void ActiveUI()
    {
        if (GameObject.FindWithTag("MenuBar"))
        {
            CanvasGroup Menubar = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            Menubar.alpha = 1f;
            Menubar.interactable = true;
            Menubar.blocksRaycasts = true;
        }


    }

    /// <summary>
    /// Only the current level's tasks are prepared. Transform.Find with a plain name searches
    /// direct children, so the camera points must sit right under each prefab root.
    /// </summary>
    void FillAlldata()
    {
        foreach (Task task in AllLevels[Constants.newLevelOrder].LevelTask)
        {
            #region DataIntialize
            // Clearing first stops repeated runs from appending the same points again to the
            // serialized list.
            task.CamPosition.Clear();
            #endregion
            if (task.TaskPrefab.transform.Find("CamPosition1"))
            {
                task.CamPosition.Add(task.TaskPrefab.transform.Find("CamPosition1").transform);
            }
            if (task.TaskPrefab.transform.Find("CamPosition2"))
            {
                task.CamPosition.Add(task.TaskPrefab.transform.Find("CamPosition2").transform);
            }
            if (task.TaskPrefab.transform.Find("CamPosition3"))
            {
                task.CamPosition.Add(task.TaskPrefab.transform.Find("CamPosition3").transform);
            }
            if (task.TaskPrefab.transform.Find("finalCam"))
            {
                task.finalCam = task.TaskPrefab.transform.Find("finalCam").transform;
            }
            else
            {
                task.finalCam = task.TaskPrefab.transform.Find("CamPosition1").transform;
            }
           
        }
    }
    #endregion

}
#endregion
