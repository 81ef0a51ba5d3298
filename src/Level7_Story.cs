using UnityEngine;

/// <summary>
/// Marks the story task of level 7. Its presence alone makes the box-carrying neighbour run as well
/// as walk (NeighborController_Level13); it holds no state of its own.
/// </summary>
public class Level7_Story : MonoBehaviour
{
}
