// Stand-in for Unity's engine (rendering): not Unity's code, written from the game's calls.
// Renderers keep state only; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }
}
