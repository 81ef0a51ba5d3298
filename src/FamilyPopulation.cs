using UnityEngine;

/// <summary>
/// One weighted entry of the family NPC population: the prefab and how often it is picked.
/// </summary>
[System.Serializable]
public class FamilyPopulation
{
    public GameObject NPC;
    public float Frequency;
}
