using UnityEngine;

/// <summary>
/// Marks the cake-cutting step of a task prefab; while one is in the scene LevelTargets keeps the
/// direction arrow hidden.
/// </summary>
public class cut_cake : MonoBehaviour
{
}
