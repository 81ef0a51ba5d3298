using UnityEngine;

/// <summary>
/// The pedestrian crowd system's root object; TennisGameManager switches it off with the traffic.
/// </summary>
public class PopulationManager : MonoBehaviour
{
}
