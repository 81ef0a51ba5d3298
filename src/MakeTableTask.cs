/*
 * Each table spot is one instance: picking a plate enables its collider and glow, and placing
 * cutlery marks the spot and turns both off. The five sf references are checked so that the
 * placement finding all of them set ends the task after two seconds.
 */
using UnityEngine;

public class MakeTableTask : MonoBehaviour
{
    public bool hasSF;
    public MakeTableTask sf1, sf2, sf3, sf4, sf5;
    public GameObject glow;
    private void Start()
    {
        hasSF = false;
    }

    public void PickedPlate()
    {
        GetComponent<BoxCollider>().enabled = true;
        glow.SetActive(true);
    }

    public void PlaceSpoonFork()
    {
        if (!hasSF)
        {
            hasSF = true;
            GetComponent<BoxCollider>().enabled = false;
            glow.SetActive(false);
            if (sf1.hasSF && sf2.hasSF && sf3.hasSF && sf4.hasSF && sf5.hasSF )
            {
                Invoke("EndTask", 2);
            }
        }
    }

    public void EndTask()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
