/*
 * Prepares the electricity level. It hides the watering can and the ShevySilverado car if they are
 * present, turns the Player to yaw 265, and disables the other doors. light_up_scene hides
 * lightUp, and leveldone completes the quest task.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;
using EasyButtons;

public class restoring_electricity : MonoBehaviour
{
	public GameObject lightUp;
	GameObject garageCar;
	// Start is called before the first frame update
	void Start()
	{
		if (FindObjectOfType<Env_WateringCan>())
		{
			FindObjectOfType<Env_WateringCan>().gameObject.SetActive(false);
		}
		garageCar = GameObject.Find("ShevySilverado");
		if (garageCar)
		{
			garageCar.SetActive(false);
		}

		GameObject.FindGameObjectWithTag("Player").transform.localEulerAngles = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.localEulerAngles.x, 265, GameObject.FindGameObjectWithTag("Player").transform.localEulerAngles.z);
		DoorOpener[] doors = FindObjectsOfType<DoorOpener>();
		foreach (DoorOpener door in doors)
		{
			// Only doors whose targetName is exactly Electricity keep their BoxCollider enabled.
			if (door.targetName != "Electricity")
			{
				door.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	public void light_up_scene()
	{
		lightUp.SetActive(false);
	}

	public void leveldone()
	{
		FindObjectOfType<QuestSystem>().TaskComplete(true);
	}
}
