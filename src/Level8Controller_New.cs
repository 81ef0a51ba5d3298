using UnityEngine;

/// <summary>
/// Visiting the neighbours: every Use that no other branch takes reaches OnNeighbourUsed, and each
/// neighbour counts once. The task completes when all have been visited.
/// </summary>
public class Level8Controller_New : MonoBehaviour
{
    public GameObject[] neighbours;
    public string greetLine = "Hello neighbour, how are you?";

    bool[] visited;
    int visitedCount;
    bool ended;

    void Start()
    {
        visited = new bool[neighbours.Length];
        visitedCount = 0;
    }

    /// <summary>
    /// The used object is InteractionManager's ToUse; uses of anything that is not a neighbour
    /// still to visit are ignored.
    /// </summary>
    public void OnNeighbourUsed()
    {
        GameObject used = FindObjectOfType<InteractionManager>().ToUse;
        int index = System.Array.IndexOf(neighbours, used);
        if (ended || index < 0 || visited[index])
        {
            return;
        }

        visited[index] = true;
        visitedCount++;
        // Untagged so the same neighbour cannot be used again.
        used.tag = "Untagged";
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, greetLine);
        Invoke("deleteDialog", 2f);

        if (visitedCount == neighbours.Length)
        {
            ended = true;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            Invoke("EndTask", 3f);
        }
        else
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }

    void deleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
