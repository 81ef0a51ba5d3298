/*
 * Plays the plant-growth cutscene. Start hides the HUD and minimap and moves the player to the
 * world origin. It schedules stage 0 at 2 s and HideTargets at 4.5 s. Update grows the plants
 * frame by frame, and End restores the HUD and minimap, places the player at endPos and completes
 * the task.
 */
using UnityEngine;

/// <summary>
/// Plant growth cutscene, by stage: -1 waits, 0 scales the stems, 1 grows child 0, 2 grows
/// child 1, 3 finishes, and 4 is done.
/// </summary>
public class Level4_PlantsGrowing : MonoBehaviour
{
	public Transform endPos;
	public Transform[] plants;
	GameObject hud;
	int stage;
	void Start ()
	{
		stage = -1;
		SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
		hud = GameObject.Find("GamePlayUI");
		hud.SetActive(false);
		
		Invoke("HideTargets",4.5f);
		Invoke("StartScalling",2);
		GameObject.FindWithTag("Player").transform.position = Vector3.zero;
		GameObject.FindWithTag("Player").transform.localEulerAngles = Vector3.zero;
	}

	void StartScalling()
	{
		stage = 0;
	}

	void Update()
	{
		if(stage > -1 && stage < 4)
		{
			// All plants share one stage counter. The first plant to reach a stage's limit
			// advances the stage, and plants after it in the same loop already see the next stage.
			foreach (var item in plants)
			{
				if(stage == 0)
				{
					// Grows 0.5 per frame up to 50. A stem starting at scale 1 needs 98 frames.
					if(item.localScale.x < 50)
						item.localScale += new Vector3(0.5f,0.5f,0.5f);
					else
						stage++;
				}
				else if(stage == 1)
				{
					// Each plant needs MeshRenderers on children 0 and 1. The first frame of the
					// stage only enables the renderer. Growth is 0.00001 per frame, so going from
					// 0 to 0.003 takes 300 frames. Child 1 grows half as fast and takes 600
					// frames.
					if(!item.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled)
						item.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
					else if(item.GetChild(0).localScale.x < 0.003f)
					{
						item.GetChild(0).localScale += new Vector3(0.00001f,0.00001f,0.00001f);
					}
					else
						stage++;
				}
				else if(stage == 2)
				{
					if(!item.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled)
						item.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
					else if(item.GetChild(1).localScale.x < 0.003f)
					{
						item.GetChild(1).localScale += new Vector3(0.000005f,0.000005f,0.000005f);
					}
					else
						stage++;
				}

                // break stops further plants from running in the same frame after End has been
                // scheduled; stage 4 stops Update.
                if (stage == 3)
                {
                    stage++;
                    Invoke("End", 2);
                    break;
                }
			}            
		}
	}

	void HideTargets()
	{
		GetComponent<LevelTargets>().DisableTarget();
	}

	void End()
	{
		hud.SetActive(true);
		SingletonForScripts<References>.Instance.ShoHideMiniMap(true);
		GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(endPos);
		FindObjectOfType<QuestSystem>().TaskComplete(true);
	}
}
