/*
 * Holds per-item IK data: the grip targets for each hand and the held state.
 */
using UnityEngine;

public class IkPickUpObjectStats : MonoBehaviour
{
    public bool useBothHands;
    public Transform leftHandTarget, rightHandTarget;
    public bool isPicked;
}
