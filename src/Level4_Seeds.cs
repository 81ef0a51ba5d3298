/*
 * Runs a scripted seed-planting sequence. PlantSeeds freezes the player at the world origin,
 * switches the camera to plantingCam, and sends dad walking to each point in turn. DadReached
 * stops him and plays the planting animation, and Seedingdone sends him on to the next point.
 * After the last point, EndTask restores the UI and the player and completes the quest task.
 * currentPoint is the shared cursor into points.
 */
using UnityEngine;
using UnityEngine.AI;

public class Level4_Seeds : MonoBehaviour
{
    public GameObject area;
    public GameObject init;
    public GameObject arrow;
    public GameObject dad;
    public Transform[] points;
    public Transform plantingCam;
    /// <summary>
    /// Index of dad's current destination in points; it starts at 0, so PlantSeeds needs at least
    /// one point. With three points, the third Seedingdone call makes it 3 and schedules EndTask.
    /// </summary>
    int currentPoint;
    void Awake()
    {
        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(init.transform);
        // area only receives the dropPlace tag five seconds after load, through reset.
        Invoke("reset", 5);
    }
    void reset()
    {
        area.tag = "dropPlace";
    }
    public void PlantSeeds()
    {
        GetComponent<LevelTargets>().DisableTarget();
        FindObjectOfType<SmoothFollow>().target = plantingCam;
        arrow.SetActive(false);
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").transform.localEulerAngles = Vector3.zero;


        dad.SetActive(true);
        dad.GetComponent<Animator>().SetBool("Walk", true);
        dad.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
    }

    public void Seedingdone()
    {
        currentPoint += 1;
        if(currentPoint < points.Length)
        {
            dad.GetComponent<NavMeshAgent>().Resume();
            dad.GetComponent<Animator>().SetBool("Walk", true);
            dad.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
        }
        else
        {
            Invoke("EndTask", 2);
        }
    }
    public void DadReached()
    {
        if (dad.GetComponent<NavMeshAgent>().enabled)
        {
            dad.GetComponent<NavMeshAgent>().Stop();
        }
        dad.GetComponent<Animator>().SetBool("Walk", false);
        dad.GetComponent<Animator>().SetTrigger("Plant");
        
    }
    void EndTask()
    {
        GetComponent<LevelTargets>().EnableTarget();
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        FindObjectOfType<InteractionManager>().isBussyinPicking = false;
        Constants.isPlantingLevel = true;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);

    }
}
