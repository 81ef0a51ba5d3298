/*
 * Blends the Animator's hand IK toward Hand_Target_R and Hand_Target_L during each IK pass. While
 * isActiveIK is true, the shared weight rises by 0.6 per second toward targetWieght. While it is
 * false, the weight falls by 0.95 per second toward 0, so the hands ease onto and off their
 * targets. Both branches apply that weight to position for every assigned target, and to rotation
 * only when FollowRotation is set.
 */
using UnityEngine;

public class CharacterIK : MonoBehaviour {
    public bool FollowRotation;
    public Transform Hand_Target_R, Hand_Target_L;
    /// <summary>
    /// weight is the live blend shared by both hands; targetWieght is its upper bound, 1 by
    /// default.
    /// </summary>
    public float weight, targetWieght = 1f;

    public bool isActiveIK;

    //Animator
    Animator player_animator;

    [HideInInspector]
    public int LevelNo;
	// Use this for initialization
	void Awake () {
        // Expects an Animator on the same GameObject; every IK call below relies on it.
        player_animator = GetComponent<Animator>();
	}
    /// <summary>
    /// Unity calls this in the Animator's IK pass, which runs only for layers with IK Pass enabled.
    /// </summary>
    void OnAnimatorIK()
    {
        IK();
    }

    void IK()
    {
        if(isActiveIK)
        {
            if(weight< targetWieght)
            {
                // At 0.6 per second, going from 0 to 1 takes about 1.7 s; the last step can
                // overshoot, and the else branch clamps it back on the next pass.
                weight += Time.deltaTime * 0.6f;
            }
            else
            {
                weight = Mathf.Clamp(weight, 0, targetWieght);
            }

            if (Hand_Target_R)
            {
                player_animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
                if (FollowRotation)
                {
                    player_animator.SetIKRotationWeight(AvatarIKGoal.RightHand, weight);
                }
                // Position is always set while a target exists; FollowRotation gates only the
                // rotation weight and rotation calls.
                player_animator.SetIKPosition(AvatarIKGoal.RightHand, Hand_Target_R.position);
                if (FollowRotation)
                {
                    player_animator.SetIKRotation(AvatarIKGoal.RightHand, Hand_Target_R.rotation);
                }
            }
            if (Hand_Target_L)
            {
                player_animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, weight);
                if (FollowRotation)
                {
                    player_animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, weight);
                }
                player_animator.SetIKPosition(AvatarIKGoal.LeftHand, Hand_Target_L.position);
                if (FollowRotation)
                {
                    player_animator.SetIKRotation(AvatarIKGoal.LeftHand, Hand_Target_L.rotation);
                }
            }
        }
        else
        {

            if (weight > 0)
            {
                // At 0.95 per second, a weight of 1 falls to 0 in about 1.05 s; an undershoot
                // below 0 is clamped on the next pass.
                weight -= Time.deltaTime * 0.95f;
            }
            else
            {
                weight = Mathf.Clamp(weight, 0, targetWieght);
            }

            // The targets are still fed while the weight fades, so the hands drift back to the
            // animation gradually instead of snapping.
            if (Hand_Target_R)
            {
                player_animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
                if (FollowRotation)
                {
                    player_animator.SetIKRotationWeight(AvatarIKGoal.RightHand, weight);
                }
                player_animator.SetIKPosition(AvatarIKGoal.RightHand, Hand_Target_R.position);
                if (FollowRotation)
                {
                    player_animator.SetIKRotation(AvatarIKGoal.RightHand, Hand_Target_R.rotation);
                }
            }
            if (Hand_Target_L)
            {
                player_animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, weight);
                if (FollowRotation)
                {
                    player_animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, weight);
                }
                player_animator.SetIKPosition(AvatarIKGoal.LeftHand, Hand_Target_L.position);
                if (FollowRotation)
                {
                    player_animator.SetIKRotation(AvatarIKGoal.LeftHand, Hand_Target_L.rotation);
                }
            }
        }
      
    }



}
