using UnityEngine;

/// <summary>
/// The map of the pause screen, centred on Player.
/// </summary>
public class PauseMapCanvas : MonoBehaviour
{
    public static Transform Player;
}
