/*
 * Runs the plant-watering task. Start deactivates it unless the level is 3 or higher, the ground
 * is dug and watered is at most 10. Calls must come in order: PickedWaterCan sets player, and
 * WaterPlants relies on it to hand control to a cutscene in which mom walks through points. At
 * each point, DadReached starts the watering animation and sound, and WateringDone moves on to the
 * next point. After the last point, WateredPlants runs two seconds later to restore control and
 * update the saved progress.
 */
using UnityEngine;
using UnityEngine.AI;

public class Env_WateringCan : MonoBehaviour {

	public GameObject wateringArea,waterCam, mom;
	private int currentPoint;
	public Transform[] points;
	private bool endWatering;
	private GameObject player;
	// Use this for initialization
	void Start ()
	{
		if(Constants.selectedLevel<3 || !UserPrefs.isDug || UserPrefs.watered > 10)
        {
            Debug.Log("Disabling watering task ; IdDug: " + UserPrefs.isDug + " ; Watered: " + UserPrefs.watered + " ; Selected level: " + Constants.selectedLevel);
			gameObject.SetActive(false);
		}
	}
	
	public void PickedWaterCan () 
	{
		wateringArea.SetActive(true);
		currentPoint = 0;
		player = GameObject.FindWithTag("Player");
	}

	public void WaterPlants()
	{
		FindObjectOfType<LevelTargets>().DisableTarget();
		SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
		waterCam.SetActive(true);
		player.GetComponent<PlayerController>().isBusy = true;
		player.GetComponent<Animator>().SetFloat("motion",0);
		player.transform.position = Vector3.zero;
		foreach(Transform pt in points)
		{
			pt.gameObject.SetActive(true);
		}
		mom.SetActive(true);
		mom.GetComponent<Animator>().SetBool("Walk",true);
		// Walking starts toward points[0], because PickedWaterCan reset currentPoint.
		mom.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
	}

	public void DadReached()
	{
		mom.GetComponent<CharacterIK>().isActiveIK = true;
		mom.GetComponent<NavMeshAgent>().isStopped = true;
		mom.GetComponent<Animator>().SetBool("Walk",false);
		mom.GetComponent<Animator>().SetTrigger("Water");
		SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.WATERLEAK);
	}

	public void WateringDone()
	{
		mom.GetComponent<CharacterIK>().isActiveIK = false;
		SingeltonBase<SoundManager>.Instance.StopSoundLoop();
		currentPoint++;
		// An unassigned or destroyed entry ends the route early, the same as reaching the end of
		// the array.
		if(currentPoint<points.Length && points[currentPoint])
		{
			mom.GetComponent<NavMeshAgent>().isStopped = false;
			mom.GetComponent<Animator>().SetBool("Walk",true);
			mom.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
		}
		else
		{
			Invoke("WateredPlants",2);
		}
	}

	private void WateredPlants()
	{
		// The flag keeps the wrap-up from running twice if WateringDone schedules it more than
		// once.
		if(!endWatering)
		{
			endWatering = true;
			FindObjectOfType<LevelTargets>().EnableTarget();
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
            waterCam.SetActive(false);
			mom.SetActive(false);
			Extentions.CopyTransform(player.transform,mom.transform);
			player.GetComponent<PlayerController>().isBusy = false;
			Destroy(player.GetComponent<InteractionManager>().ToPickUp);
			player.GetComponent<HandPosition>().Grabed = false;
			player.GetComponent<CharacterIK>().isActiveIK = false;
			// Because the flag toggles, watered only grows on every other completed watering: a
			// false-to-true change increments it, and the next watering turns it back to false.
			UserPrefs.willGrowPlants = !UserPrefs.willGrowPlants;
			UserPrefs.Save();
			if(UserPrefs.willGrowPlants)
			{
				UserPrefs.watered++;
				UserPrefs.Save();
			}
			gameObject.SetActive(false);
		}
	}
}
