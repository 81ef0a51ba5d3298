/*
 * Each neighbour asks for one random item and judges what the player hands over when the Use
 * button is pressed. gotItem records the outcome: 0 before serving, 1 for the requested item and
 * -1 for a wrong one. Each served neighbour scans the neighbours array and ends the task once
 * every entry has been served.
 */
using UnityEngine;

public class NeighbourTasks : MonoBehaviour
{
	private string[] items = new string[]
	{
		"Bulb",
		"Food",
		"Drinks"
	};

	private int itemRequired;

	public int gotItem;

	public NeighbourTasks[] neighbours;

	private void Start()
	{
		gotItem = 0;
		// Random.Range with ints excludes the upper bound, so any of the three items can be
		// chosen.
		itemRequired = Random.Range(0, items.Length);
		print(gameObject.name + " wants " + items[itemRequired]);
	}

	private void Update()
	{
		// A served neighbour disappears once the player is more than 20 units away.
		if (gotItem != 0 && Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) > 20f)
		{
			gameObject.SetActive(false);
		}
	}

	public void ToUseClicked()
	{
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
		// With empty hands the neighbour only repeats the request, and nothing is recorded.
		if (FindObjectOfType<InteractionManager>().ToPickUp == null)
		{
			SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Sir can you please get me " + items[itemRequired]);
			Invoke("deleteDialog", 3);
		}
		else
		{
			gameObject.tag = "Untagged";
			// Matching is by substring, so any held object with the requested word anywhere in its
			// name counts as correct.
			if (FindObjectOfType<InteractionManager>().ToPickUp.name.Contains(items[itemRequired]))
			{
				gotItem = 1;
				SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks a lot Sir...");
				Invoke("deleteDialog", 3);
			}
			else
			{
				gotItem = -1;
				SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "This is not what I require, but thanks anyway.  :( ");
				Invoke("deleteDialog", 3);
			}
			FindObjectOfType<Level8Manager>().resetItemPosition();
			int servedCount = 0;
			bool allCorrect = true;
			// allCorrect latches false at the first wrong entry. For example, results 1, -1, 1
			// give servedCount 3 and a lost task.
			for (int i = 0; i < neighbours.Length; i++)
			{
				if (neighbours[i].gotItem != 0)
				{
					servedCount++;
					if (allCorrect)
					{
						allCorrect = neighbours[i].gotItem == 1;
					}
				}
			}
			if (servedCount == neighbours.Length)
			{
				SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
				// The player is kept busy during the 3-second delay before the result is reported.
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
				if (allCorrect)
				{
					Invoke("EndTaskWon", 3);
				}
				else
				{
					Invoke("EndTaskLost", 3);
				}
			}
		}
	}

	private void deleteDialog()
	{
		SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
	}

	private void EndTaskWon()
	{
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(true);
	}

	private void EndTaskLost()
	{
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
		FindObjectOfType<QuestSystem>().TaskComplete(false);
	}
}
