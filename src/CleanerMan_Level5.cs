/*
 * Moves a NavMesh character to a random remaining GarbageTriggerScript, stops it to pick the piece
 * up, and walks it to finalPos to end the level once no garbage is left. Update scans for garbage
 * again every frame, so destroyed pieces drop out of the list. GarbageTriggerScript calls
 * GarbageReached and sets trash. OnStick then attaches that trash to StickPos, and ThrowTrash
 * destroys it and resumes walking.
 */
using UnityEngine;
using UnityEngine.AI;

public class CleanerMan_Level5 : MonoBehaviour {

	private GarbageTriggerScript[] garbage;
	private int currentTarget;
	private NavMeshAgent agent;
	private Animator anim;
	private bool isPicking;
	public Transform StickPos, trashbag, finalPos;
	[HideInInspector]
	public GameObject trash;
	// Use this for initialization
	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		garbage = FindObjectsOfType<GarbageTriggerScript>();
		currentTarget = Random.Range(0, garbage.Length);
		agent.SetDestination(garbage[currentTarget].transform.position);
		anim.SetBool("Walk", true);
	}
	
	// Update is called once per frame
	void Update()
	{
		garbage = FindObjectsOfType<GarbageTriggerScript>();
		if(garbage.Length > 0)
		{
			// The list shrinks as pieces are destroyed, so a stale index is drawn again; for
			// example, target 2 with two pieces left becomes 0 or 1.
			if(currentTarget >= garbage.Length)
			{
				currentTarget = Random.Range(0, garbage.Length);
			}
			if(!isPicking)
			{
				agent.SetDestination(garbage[currentTarget].transform.position);
				if(!anim.GetBool("Walk"))
				{
					anim.SetBool("Walk", true);
				}
			}
		}
		else if(Vector3.Distance(transform.position,finalPos.position) > 0.2)
		{
			if(!anim.GetBool("Walk"))
			{
				anim.SetBool("Walk", true);
			}
			agent.SetDestination(finalPos.position);
		}
		else
		{
			anim.SetBool("Walk", false);
			agent.Stop();
			FindObjectOfType<Level5_CleanPark>().End();
			// Disabling the script stops Update, so End is reported once.
			enabled = false;
		}
	}

	public void GarbageReached()
	{
		isPicking = true;
		agent.Stop();
		anim.SetBool("Walk", false);
		anim.SetTrigger("TrashPick");
	}

	private void OnStick()
	{
		// trash must already have been set by GarbageTriggerScript before this runs.
		trash.transform.SetParent(StickPos);
		trash.transform.localPosition = Vector3.zero;
		trash.transform.localRotation = Quaternion.identity;
	}
	private void ThrowTrash()
	{
		Destroy(trash);
		trash = null;
		isPicking = false;
		anim.SetBool("Walk", true);
		agent.Resume();
	}
}
