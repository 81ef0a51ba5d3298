/*
 * Shared end-point trigger reused by several levels. When a Player-tagged collider enters, it
 * calls whichever level controller is present or acts on this object's own name or its parent's
 * name, and often destroys itself. The branches are tested in order and the first match wins; for
 * example, if level8_Jogging exists, no later branch runs. A second, separate check lets any
 * trigger not named "Cube" end the parking task when "player_car" enters.
 */
using UnityEngine;

public class EndPointReached_Level8 : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// Disabled at once so the trigger fires only once. It stays disabled even when no
			// branch matches.
			GetComponent<BoxCollider>().enabled = false;
			if(FindObjectOfType<level8_Jogging>())
			{
				FindObjectOfType<level8_Jogging>().EndTask(gameObject.name);
			}
			else if(FindObjectOfType<Level3_FixAntenna>())
			{
				FindObjectOfType<Level3_FixAntenna>().PlayerReached();
				Destroy(gameObject);
			}
			else if(FindObjectOfType<Level9_Robbery>())
			{
				FindObjectOfType<Level9_Robbery>().StartRobbery();
			}
			else if(gameObject.name == "Level10_Glass")
			{
				SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
				Destroy(gameObject);
			}
			else if(FindObjectOfType<level10_Police>())
			{
				FindObjectOfType<level10_Police>().PlayerReached();
				GetComponent<BoxCollider>().enabled = false;
			}
			else if(gameObject.name == "PoliceStation")
			{
				Destroy(gameObject);
			}
			else if(gameObject.name == "police_man")
			{
				FindObjectOfType<Level10_TheifCaught>().PoliceStationReached();
			}
            else if (FindObjectOfType<Level5_ParkCleanStory>())
            {
                FindObjectOfType<Level5_ParkCleanStory>().End();
                Destroy(gameObject);
            }
            else if(gameObject.transform.parent && gameObject.transform.parent.name.Contains("Level14_ReachGym"))
            {
                // The player is made busy here and freed again by End in the same step.
                Extentions.CopyTransform(GameObject.FindGameObjectWithTag("Player").transform, transform);
                FindObjectOfType<PlayerController>().isBusy = true;
                End();
                Destroy(gameObject);
            }
			else if(FindObjectOfType<Level16_Parking>() && gameObject.name.Equals("Cube"))
			{
                FindObjectOfType<Level16_Parking>().OnPlayerReached();
                Destroy(gameObject);
            }
			else if(FindObjectOfType<FishingController>() && gameObject.name.Contains("GameStartPos"))
			{
				FindObjectOfType<FishingController>().PlayerReachedLake();
			}
		}

		// This check runs for every collider, not only Player-tagged ones.
		if(!gameObject.name.Equals("Cube"))
		{
			if(other.name == "player_car")
			{
				if(FindObjectOfType<Level16_Parking>())
				{
					FindObjectOfType<Level16_Parking>().EndTask();
					Destroy(gameObject);
				}
			}
		}
    }

    /// <summary>
    /// Frees the player and reports the current quest task as successful.
    /// </summary>
    void End()
    {
        FindObjectOfType<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
