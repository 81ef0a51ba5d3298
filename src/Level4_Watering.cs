/*
 * Runs the watering task. Awake places the player at init on the planting level and, after 5 s,
 * tags the area as "dropPlace". WateringCan starts the cutscene and sends the dad to points[0].
 * DadReached plays a watering stop, and WateringDone either sends him to the next point or
 * schedules EndTask. EndTask runs once: it restores the UI and player and updates the saved
 * progress.
 */
using UnityEngine;

public class Level4_Watering : MonoBehaviour {

    public Transform init;
    public GameObject area;
    public GameObject arrow;
    public GameObject waterCam;

    public GameObject dad;
    /// <summary>
    /// Index of the dad's current point in points. It starts at 0 and only increases.
    /// </summary>
    int currentPoint;
    public Transform[] points;
    public Material joggingTexure;

    bool won;

    private void Awake()
    {
        if (Constants.isPlantingLevel && init)
            GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(init);

        Invoke("SetTag", 5);
    }

    void Start ()
	{
        HandPosition handtemp = FindObjectOfType<HandPosition>();
        if (handtemp && handtemp.HandCamera)
            handtemp.HandCamera.enabled = false;

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, true);
        dad.GetComponent<CharacterIK>().LevelNo = 3;
        
    }

    void SetTag()
    {
        area.tag = "dropPlace";
    }

    public void WateringCan()
	{       
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        GetComponent<LevelTargets>().DisableTarget();
        waterCam.SetActive(true);
        arrow.SetActive(false);

        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").transform.localEulerAngles = Vector3.zero;
        dad.SetActive(true);
        dad.GetComponent<Animator>().SetBool("Walk", true);
        // Needs at least one point, or indexing throws.
        dad.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(points[currentPoint].position);
    }

    public void WateringDone()
    {
        dad.GetComponent<CharacterIK>().isActiveIK = false;
        SoundManager.Instance.StopSoundLoop();

        currentPoint++;
        // The route stops at the end of the array or at the first empty slot, and either case
        // leads to EndTask.
        if (currentPoint < points.Length && points[currentPoint])
        {
            // Restarts the agent that DadReached stopped, then sets the next destination.
            dad.GetComponent<UnityEngine.AI.NavMeshAgent>().Resume();
            dad.GetComponent<Animator>().SetBool("Walk", true);
            dad.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(points[currentPoint].position);
        }
        else
        {
            Invoke("EndTask", 2);
        }
    }

    public void DadReached()
    {
        dad.GetComponent<CharacterIK>().isActiveIK = true;
        dad.GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
        dad.GetComponent<Animator>().SetBool("Walk", false);
        dad.GetComponent<Animator>().SetTrigger("Water");
        SoundManager.Instance.PlaySound(GameManager.SoundState.WATERLEAK);
    }
    
    void EndTask()
    {
        // Guard so the prefs update and task completion happen only once.
        if (!won)
        {
            GetComponent<LevelTargets>().EnableTarget();
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
            won = true;
            waterCam.SetActive(false);
            dad.SetActive(false);
            GameObject.FindWithTag("Player").transform.CopyTransform(init);
            Constants.isPlantingLevel = false;
            FindObjectOfType<QuestSystem>().TaskComplete(true);
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;

            if(!UserPrefs.isDug)
                UserPrefs.isDug = true;

            // Counts this watering and writes the prefs to storage, along with isDug.
            UserPrefs.watered++;
            UserPrefs.Save();
        }
    }
}
