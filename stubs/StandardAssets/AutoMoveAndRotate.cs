// Stand-in for the Standard Assets' utility AutoMoveAndRotate: not its code, written from the game's
// calls. While enabled it moves and turns its transform every frame at the speeds set on it.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public Vector3 moveUnitsPerSecond;
        public Space moveSpace = Space.Self;
        public Vector3 rotateDegreesPerSecond;
        public Space rotateSpace = Space.Self;

        void Update()
        {
            transform.Translate(moveUnitsPerSecond * Time.deltaTime, moveSpace);
            transform.Rotate(rotateDegreesPerSecond * Time.deltaTime, rotateSpace);
        }
    }
}
