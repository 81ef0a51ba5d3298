/*
 * Stores an item's local hand and ground poses, the animation keys for picking it up and dropping
 * it, and a picked flag.
 */
using UnityEngine;
using EasyButtons;

public class PickableItemStats : MonoBehaviour
{
    public Vector3 handPosition;
    public Quaternion handRotation;
    public Vector3 groundPosition;
    public Quaternion groundRotation;
    public AnimationType animationTypeForPickItem;
    public string animationPickKeyName;
    public float animationPickKeyValue;
    public AnimationType animationTypeForDropItem;
    public string animationDropKeyName;
    public float animationDropKeyValue;
    public bool isPicked;

    [Button]
    public void SetPosAndRotInHand()
    {
        handPosition = gameObject.transform.localPosition;
        handRotation = gameObject.transform.localRotation;
    }

    [Button]
    public void SetPosAndRotOnGround()
    {
        groundPosition = gameObject.transform.localPosition;
        groundRotation = gameObject.transform.localRotation;
    }
}
