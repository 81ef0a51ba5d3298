// Stand-in for the Easy Touch gesture library (Gesture): not its code, written from the game's calls.
// What EasyTouch hands to a gesture handler.
using UnityEngine;

public class Gesture
{
    /// <summary>The object under the finger, or null.</summary>
    public GameObject pickedObject;
}
