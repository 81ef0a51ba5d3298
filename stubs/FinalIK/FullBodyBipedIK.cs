// Stand-in for Final IK's full-body biped IK (RootMotion.FinalIK.FullBodyBipedIK): not its code,
// written from the game's calls. It holds the solver's hand effectors (target position and
// rotation, and how much each pulls); the rig's bones are art that is not here, so nothing is posed.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    [Serializable]
    public class IKSolverFullBodyBiped
    {
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
    }

    [Serializable]
    public class IKEffector
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>0 leaves the hand to the animation, 1 puts it at position.</summary>
        public float positionWeight;
        /// <summary>0 leaves the hand to the animation, 1 turns it to rotation.</summary>
        public float rotationWeight;
    }
}
