using UnityEngine;

public class GoToTask : MonoBehaviour
{
	bool callOnce = true;
	// Start is called before the first frame update
	void Start()
	{

	}
	void OnTriggerEnter(Collider other)
	{
		// callOnce lets the task complete only on the first player entry; child 0 is then hidden.
		if (other.CompareTag("Player") && callOnce)
		{
			callOnce = false;
			FindObjectOfType<QuestSystem>().TaskComplete(true);
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
