/*
 * Plays the tyre-burst cutscene. Start hides DadCar, the HUD and the minimap, and blocks the
 * player. It schedules Init at 0.5 s, and both HideTargets and burstTyre at 4.5 s. Init sets move,
 * so Update drives the car to endPoint at 5 units per second while spinning both tyres. After
 * burstTyre, Update instead hides Tyre1 once, sets a fixed tilt, plays smoke and shakes the yaw.
 * Within 0.2 of endPoint the sound stops, and EndTask, 2 s later, restores the HUD, minimap and
 * camera and completes the task.
 */
using UnityEngine;

public class Level4_CarTyreBurst : MonoBehaviour
{
	public Transform endPoint;
	public Transform camFollow;
	public Transform Tyre1;
	public Transform Tyre2;
	public Transform car;
	public ParticleSystem smoke;

	bool move, zigzag;
	GameObject hud;
	void Start ()
	{
		if(GameObject.Find("DadCar"))
			GameObject.Find("DadCar").SetActive(false);
		
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
		hud = GameObject.Find("GamePlayUI");
		hud.SetActive(false);
		SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
		Invoke("Init",0.5f);
		Invoke("HideTargets",4.5f);
		Invoke("burstTyre",4.5f);
	}

	void HideTargets()
	{
		GetComponent<LevelTargets>().DisableTarget();
	}

	void burstTyre()
	{
		zigzag = true;
		SoundManager.Instance.PlaySound(GameManager.SoundState.TYRESQUEALING);
	}

	void Init()
	{
		SoundManager.Instance.PlaySound(GameManager.SoundState.CARENGINE);
		FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = false;
		FindObjectOfType<SmoothFollow>().target = camFollow;
		move = true;
		Camera cam = Camera.main;
		cam.gameObject.SetActive (false);
		cam.gameObject.SetActive (true);
	}
			
	void Update ()
	{
		if(move)
		{
			car.position = Vector3.MoveTowards(car.position,endPoint.position,Time.deltaTime*5);
			if(Vector3.Distance(car.position,endPoint.position) > 0.2f)
			{
				if(zigzag)
				{
					// Tyre1's active state acts as a one-time latch, so the tilt is applied only
					// on the first swerving frame.
					if(Tyre1.gameObject.activeInHierarchy)
					{
						Tyre1.gameObject.SetActive(false);
						car.localEulerAngles = new Vector3(-85,-155,-20);
					}
					if(!smoke.isPlaying)
						smoke.Play();
					
					float angle = 1.5f;
					// The int overload Random.Range(0,2) returns 0 or 1, so each frame has an even
					// chance of turning left or right by 1.5 degrees.
					if(Random.Range(0,2) < 1)
						angle = -angle;

					// Multiplying on the left applies the turn around world up, not the car's
					// tilted local axis.
					car.rotation = Quaternion.Euler(Vector3.up*angle)*car.rotation;
				}
				else
				{
					Tyre1.rotation = Quaternion.Euler(Vector3.forward*3)*Tyre1.rotation;
					Tyre2.rotation = Quaternion.Euler(Vector3.forward*3)*Tyre2.rotation;
				}
			}
			else
			{
				SoundManager.Instance.StopSoundLoop();
				move = false;
				Invoke("EndTask",2f);
			}
		}
	}
	void EndTask()
	{
		FindObjectOfType<SmoothFollow>().protectFromWall.enableYaxis = true;
		SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
		hud.SetActive(true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		

		FindObjectOfType<QuestSystem>().TaskComplete(true);
        FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
    }
}
