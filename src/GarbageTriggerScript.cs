using UnityEngine;

/// <summary>
/// A garbage piece that disables its collider on first contact and hands itself to whatever touched
/// it. A Player gets the trash-pick animation and HandPosition.Trash; a CleanerMan_Level5 is
/// stopped, turned and given trash.
/// </summary>
public class GarbageTriggerScript : MonoBehaviour {

	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			GetComponent<BoxCollider>().enabled = false;
			other.GetComponent<PlayerController>().isBusy = true;
			other.GetComponent<Animator>().SetTrigger("TrashPick");
			other.GetComponent<HandPosition>().Trash = gameObject;
		}
		else if(other.GetComponent<CleanerMan_Level5>())
		{
			GetComponent<BoxCollider>().enabled = false;
			other.GetComponent<CleanerMan_Level5>().GarbageReached();
			// The y component is dropped so the cleaner turns only around the vertical axis to
			// face the garbage.
			Vector3 dir = transform.position-other.transform.position;
			other.transform.forward = new Vector3(dir.x,0,dir.z);
			other.GetComponent<CleanerMan_Level5>().trash = gameObject;
		}
	}
}
