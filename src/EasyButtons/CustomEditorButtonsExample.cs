#if UNITY_EDITOR
using UnityEngine;
using UnityEditor;

namespace EasyButtons
{
    public class CustomEditorButtonsExample : MonoBehaviour
    {
        [Button("Custom Editor Example")]
        void SayHello()
        {
            Debug.Log("Hello from custom editor");
        }
    }
}
#endif //UNITY_EDITOR
