using UnityEngine;

/// <summary>
/// A group of pedestrians, the children of this object. NPCSpawner puts them to sleep when the
/// group leaves its zone and wakes them when it enters.
/// </summary>
public class NPCPopulation : MonoBehaviour
{
    public void DisableNPC()
    {
        SetNPCsActive(false);
    }

    public void EnableNPC()
    {
        SetNPCsActive(true);
    }

    void SetNPCsActive(bool active)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(active);
        }
    }
}
