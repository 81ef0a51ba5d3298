/*
 * Spawns NPC prefabs as children of this object, at positions taken from a PlacementOfFamily found
 * in the scene. Awake turns each entry's Frequency into a whole-number share of populationCount
 * and stores it in objectsCount. Start then places one NPC from each of the first two entries.
 * InstantiatePopulation draws entries according to those shares.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyManager : MonoBehaviour
{
    public FamilyPopulation[] populationObject;
    [Range(2, 100)]
    [SerializeField] int populationCount = 2;
    public List<int> objectsCount = new List<int>();
    int count;
    PlacementOfFamily spawner;
    public Transform player;

    private void Awake()
    {
        CalculatePopulationPercentage();
    }
    private void Start()
    {
        spawner = FindObjectOfType<PlacementOfFamily>();
        // Indexes entries 0 and 1 directly, so populationObject needs at least two elements; each
        // spawned NPC is parented to this manager.
        var npcObj = Instantiate(populationObject[0].NPC, spawner.SetPosition(), Quaternion.identity);
        npcObj.transform.parent = transform;
        npcObj = Instantiate(populationObject[1].NPC, spawner.SetPosition(), Quaternion.identity);
        npcObj.transform.parent = transform;
    }
    private void InstantiatePopulation()
    {
        if (populationObject.Length == 0)
        {
            return;
        }
        FamilyPopulation npc;
        for (int i = 0; i < populationCount; i++)
        {
            if (populationObject.Length == 1)
            {
                npc = populationObject[0];
            }
            else
            {
                // Picks a random slot, spends one from its remaining share, and drops the slot
                // once that share reaches zero.
                int value = Random.Range(0, objectsCount.Count);
                objectsCount[value]--;
                if (objectsCount[value] <= 0)
                {
                    objectsCount.RemoveAt(value);
                }
                npc = populationObject[value];
            }


            var npcObj = Instantiate(npc.NPC, spawner.SetPosition(), Quaternion.identity);
            npcObj.transform.parent = transform;
        }
    }

    private void CalculatePopulationPercentage()
    {
        float TotalFrequency = 0;
        for (int i = 0; i < populationObject.Length; i++)
        {
            TotalFrequency += populationObject[i].Frequency;
        }
        // A zero or negative total is replaced by 1 so the division below never divides by zero.
        if (TotalFrequency <= 0)
        {
            TotalFrequency = 1;
        }
        for (int i = 0; i < populationObject.Length; i++)
        {
            // Shares are truncated: frequencies 1 and 3 with populationCount 4 give 1 and 3, but
            // three equal frequencies with populationCount 2 give 0 each.
            objectsCount.Add((int)((populationObject[i].Frequency * populationCount) / TotalFrequency));
        }
    }
}
