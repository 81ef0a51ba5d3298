// Stand-in for the Standard Assets' camera LookatTarget: not its code, written from the game's calls.
// While enabled it turns its transform toward the target every frame.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class LookatTarget : MonoBehaviour
    {
        public Transform target;

        void LateUpdate()
        {
            if (target != null) transform.LookAt(target);
        }
    }
}
