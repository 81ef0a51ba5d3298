using UnityEngine;

/// <summary>
/// The go-home task. It holds the "CarTarget" child, which HandPosition shows after the next pick
/// or drop; no behaviour runs here.
/// </summary>
public class GoHome : MonoBehaviour
{
}
