/*
 * Runs the park-cleaning task. Start places the player at initPos, shows the trash bag and stick,
 * and sets dontEnableTarget on LevelTargets. End runs only once: it locks the player at initPos
 * and sets LerpDistance 5. EndTask, 2 s later, frees the player, hides the tools and completes the
 * task.
 */
using UnityEngine;

public class Level5_CleanPark : MonoBehaviour
{
	public Transform initPos;
	bool end;
	void Start ()
	{
		GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(initPos);
		FindObjectOfType<InteractionManager>().TrashBag.SetActive(true);
		FindObjectOfType<InteractionManager>().TrashStick.SetActive(true);
        GetComponent<LevelTargets>().dontEnableTarget = true;
    }

    public void End()
    {
        if (!end)
        {
            end = true;
                        
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(initPos);
            FindObjectOfType<SmoothFollow>().LerpDistance = 5;

            Invoke("EndTask", 2);
        }
    }

    void EndTask()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<InteractionManager>().TrashBag.SetActive(false);
        FindObjectOfType<InteractionManager>().TrashStick.SetActive(false);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
