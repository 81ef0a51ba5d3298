using UnityEngine;

/// <summary>
/// The minimap: its camera follows the player, or the car the player drives.
/// </summary>
public class MapCanvasController : MonoBehaviour
{
    public static MapCanvasController Instance;
    public Transform playerTransform;
    public Transform mapCamera;

    void Awake()
    {
        Instance = this;
    }

    public void Initialize(Transform player)
    {
        playerTransform = player;
    }

    void LateUpdate()
    {
        if (playerTransform && mapCamera)
        {
            mapCamera.position = new Vector3(playerTransform.position.x, mapCamera.position.y, playerTransform.position.z);
        }
    }
}
