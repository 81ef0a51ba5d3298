/*
 * Pins the right hand of player_animator fully to Target on every IK pass. LerpIK is a coroutine
 * that blends the same hand from a given pose to a target pose over about one second.
 */
using System.Collections;
using UnityEngine;
using UniversalIK;

public class DemoID : MonoBehaviour
{
    public Transform Target;
    public Animator player_animator;
    void OnAnimatorIK()
    {
        player_animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1);
        player_animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
        player_animator.SetIKPosition(AvatarIKGoal.RightHand, Target.position);
        player_animator.SetIKRotation(AvatarIKGoal.RightHand, Target.rotation);
    }


  

    /// <summary>
    /// Start and end poses are read once, so a target that moves later is not followed. time rises
    /// by deltaTime from 0, so the loop runs about one second of frames, and Lerp clamps t at 1 on
    /// the last step. Each frame sets both weights to 1 before writing the blended pose.
    /// </summary>
    IEnumerator LerpIK(Transform Hand,Transform _target)
    {
        Vector3 startPosition = Hand.position;
        Vector3 endPosition = _target.position;

        Quaternion startRotation = Hand.rotation;
        Quaternion endRotation = _target.rotation;

        float time = 0;

        while (time < 1)
        {
            time += Time.deltaTime;
            player_animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
            player_animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
            Vector3 position = Vector3.Lerp(startPosition, endPosition, time);
            Quaternion rotation = Quaternion.Lerp(startRotation, endRotation, time);
            player_animator.SetIKPosition(AvatarIKGoal.RightHand, position);
            player_animator.SetIKRotation(AvatarIKGoal.RightHand, rotation);
            yield return null;
        }
    }
}
