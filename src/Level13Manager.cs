/*
 * Runs a bird-feeding level driven by pickups and drops reported through OnItemPicked and
 * OnItemDropped. Picking up the feeder makes the girl follow the "GirlFollowPoint" object on her
 * NavMeshAgent after two seconds. Dropping the feeder stops her at girlPos and brings out the
 * bottle, or the bowl if there is no bottle. Dropping the water bowl points the camera at birdCam,
 * pins the player at boyPos and sends the bird to the feeder; Update flies it there, and End
 * reports the win four seconds after it lands.
 */
using UnityEngine;
using UnityEngine.AI;

public class Level13Manager : MonoBehaviour
{
    Transform girlFollow;
    public GameObject dropGlow;
    public GameObject bottle;
    public GameObject bowl;
    public BoxCollider bowlCol;
    public Animator Dad;
    public Animator Mom;
    public GameObject Girl;
    bool move;
    bool birdFlying;
    public Transform birdCam;
    public Transform girlPos;
    public Transform boyPos;
    public GameObject bird;
    public Transform BirdFeeder;
    // Start is called before the first frame update
    void Start()
    {
        Dad.SetTrigger("Clap");
        // Found by name, so an object called GirlFollowPoint must exist when the level starts.
        girlFollow = GameObject.Find("GirlFollowPoint").transform;
    }

    private void Update()
    {
        if (move)
        {
            Girl.GetComponent<NavMeshAgent>().SetDestination(girlFollow.position);
            // Within 0.5 units she stops and idles; farther away the agent resumes and the walk
            // animation plays, so she keeps up as the point moves.
            if(Vector3.Distance(girlFollow.position, Girl.transform.position) <= 0.5f)
            {
                if (!Girl.GetComponent<NavMeshAgent>().isStopped)
                {
                    Girl.GetComponent<NavMeshAgent>().isStopped = true;
                }
                Girl.GetComponent<Animator>().SetBool("Walk", false);
            } 
            else
            {
                if (Girl.GetComponent<NavMeshAgent>().isStopped)
                {
                    Girl.GetComponent<NavMeshAgent>().isStopped = false;
                }
                Girl.GetComponent<Animator>().SetBool("Walk", true);
            }
        }

        if(birdFlying && Vector3.Distance(bird.transform.position, BirdFeeder.position) > 0.15f)
        {
            // Moves 0.05 units per frame, so the flight speed depends on the frame rate.
            bird.transform.position = Vector3.MoveTowards(bird.transform.position , BirdFeeder.position, 0.05f);
        }
        else if(birdFlying && Vector3.Distance(bird.transform.position, BirdFeeder.position) < 0.15f)
        {
            // On arrival the Fly trigger is set again, and birdFlying is cleared so End is
            // scheduled once.
            bird.GetComponent<Animator>().SetTrigger("Fly");
            birdFlying = false;
            Invoke("End", 4);
        }
    }

    void initBowl()
    {
        bowl.SetActive(true);
        bowlCol.enabled = true;
    }

    void MoveGirl()
    {
        move = true;
    }
    public void OnItemPicked(string name)
    {
        switch (name)
        {
            case "BirdFeeder":
                dropGlow.SetActive(true);
                Girl.GetComponent<Animator>().SetBool("Walk", true);
                Invoke("MoveGirl", 2f);
                break;
            case "WaterBottle":
                // The bowl appears three seconds after the bottle is picked.
                Invoke("initBowl", 3f);
                break;
            case "WaterBowl":
                dropGlow.SetActive(true);
                break;
        }
    }

    public void OnItemDropped(string name)
    {
        switch (name)
        {
            case "BirdFeeder":
                dropGlow.SetActive(false);
                // An unassigned or destroyed bottle tests false in Unity, and in that case the
                // bowl is shown at once.
                if (bottle)
                    bottle.SetActive(true);
                else
                    initBowl();
                Girl.GetComponent<Animator>().SetBool("Walk", false);
                // The agent is turned off and move is cleared so Update stops steering her before
                // she is placed at girlPos.
                Girl.GetComponent<NavMeshAgent>().enabled = false;
                move = false;
                Girl.transform.position = girlPos.position;
                Girl.transform.rotation = girlPos.rotation;
                break;
            case "WaterBowl":
                dropGlow.SetActive(false);
                FindObjectOfType<SmoothFollow>().target = birdCam;
                FindObjectOfType<PlayerController>().isBusy = true;
                FindObjectOfType<PlayerController>().GetComponent<Animator>().SetFloat("motion",0);
                GameObject.FindWithTag("Player").transform.position = boyPos.position;
                GameObject.FindWithTag("Player").transform.localEulerAngles = boyPos.localEulerAngles;
                bird.GetComponent<Animator>().SetTrigger("Fly");
                birdFlying = true;
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BIRD);
                break;
        }
    }

    void End()
    {
        SingeltonBase<SoundManager>.Instance.StopSoundLoop();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("normal");
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion",0);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
