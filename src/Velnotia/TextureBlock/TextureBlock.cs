/*
 * Holds mesh settings for a component that requires a BezierCurve, MeshFilter and MeshRenderer on
 * the same object, plus triangle-count constants: three vertices per triangle, two triangles per
 * quad.
 */
using UnityEngine;

namespace Velnotia.TextureBlock
{
    [RequireComponent (typeof(BezierCurve),typeof(MeshFilter),typeof(MeshRenderer))]
    public class TextureBlock : MonoBehaviour 
    {
        public Material blockMaterial;

        public float height = 2f;

        public int widthSegments = 15;
        public int heightSegments = 1;

        public bool flipImageX = false;
        public bool twoSided = false;

        public const int VERTS_IN_TRIANGLE = 3;
        public const int TRIS_PER_QUAD = 2;
    }
}
