/*
 * Reports the quest task complete the first time Picked is called; later calls do nothing.
 */
using UnityEngine;

public class FindTask : MonoBehaviour
{
    bool isFound;
    void Start()
    {
        isFound = false;
    }

    public void Picked()
    {
        if(!isFound)
        {
            isFound = true;
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
