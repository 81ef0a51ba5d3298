using UnityEngine;

/// <summary>
/// Hands out spawn positions for family NPCs: each call gives the next spawn point in turn,
/// starting over after the last. Without points it gives its own position.
/// </summary>
public class PlacementOfFamily : MonoBehaviour
{
    public Transform[] spawnPoints;
    int next;

    public Vector3 SetPosition()
    {
        if (spawnPoints == null || spawnPoints.Length == 0)
        {
            return transform.position;
        }
        Vector3 position = spawnPoints[next].position;
        next = (next + 1) % spawnPoints.Length;
        return position;
    }
}
