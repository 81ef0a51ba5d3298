// Stand-in for ManualCameraClipping, a camera component from an outside asset (the code does not say
// which): not its code, written from the game's calls. It keeps the view distance beyond which the
// camera clips objects; nothing is drawn here, so the distance is only kept.
using UnityEngine;

public class ManualCameraClipping : MonoBehaviour
{
    /// <summary>The view distance, in units, used for objects without one of their own.</summary>
    public float defaultClipDistance;
}
