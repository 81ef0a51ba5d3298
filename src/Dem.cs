/*
 * Drives the right hand toward Hand_Target with inverse kinematics, using a weight that grows over
 * time. It also bends the right elbow toward Hand_Hint with the fixed weight in hint.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Dem : MonoBehaviour
{
    protected Animator animator;
    public Transform Hand_Hint;
    public Transform Hand_Target;
    public float weight = 0;
    public float hint = 0;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void OnAnimatorIK()
    {
        // The weight grows by 0.3 per second and is never capped, so it reaches 1 after about 3.3
        // seconds of IK passes and keeps rising.
        weight += Time.deltaTime * 0.3f;
        animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
        animator.SetIKRotationWeight(AvatarIKGoal.RightHand, weight);
        animator.SetIKHintPositionWeight(AvatarIKHint.RightElbow, hint);
        animator.SetIKPosition(AvatarIKGoal.RightHand, Hand_Target.position);
        animator.SetIKRotation(AvatarIKGoal.RightHand, Hand_Target.rotation);
        animator.SetIKHintPosition(AvatarIKHint.RightElbow, Hand_Hint.position);
    }

}
