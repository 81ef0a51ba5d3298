using UnityEngine;

/// <summary>
/// Marks the first level's task. Its presence alone lets the Use button open a "DoorOpener" object
/// directly (MenuItemInteraction); it holds no state of its own.
/// </summary>
public class Level1Manager : MonoBehaviour
{
}
