// Stand-in for Unity's engine (rendering: Renderer and its kinds, MeshFilter, Material, Shader, Gizmos):
// not Unity's code, written from the game's calls.
// Renderers and materials keep state only; nothing is drawn. A material keeps its textures, colours
// and floats by property name. renderer.material gives the renderer its own copy of its shared
// material the first time it is read, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component, ICloneHook
    {
        Material[] shared = new Material[1];
        bool[] owned = new bool[1];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { if (shared.Length == 0) Resize(1); shared[0] = value; owned[0] = false; }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { Material[] m = value ?? new Material[0]; shared = (Material[])m.Clone(); owned = new bool[m.Length]; }
        }
        /// <summary>This renderer's own material: the first read copies the shared one (named "... (Instance)").</summary>
        public Material material
        {
            get { if (shared.Length == 0) Resize(1); return Own(0); }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { var list = new Material[shared.Length]; for (int i = 0; i < list.Length; i++) list[i] = Own(i); return list; }
            set { sharedMaterials = value; }
        }

        Material Own(int i)
        {
            if (!owned[i] || shared[i] == null)
            {
                Material source = shared[i];
                shared[i] = source != null ? new Material(source) : new Material(Shader.Find("Standard"));
                if (source != null) shared[i].name = source.name + " (Instance)";
                owned[i] = true;
            }
            return shared[i];
        }
        void Resize(int n) { System.Array.Resize(ref shared, n); System.Array.Resize(ref owned, n); }

        /// <summary>A copied renderer shares the materials it was copied with until it is given its own.</summary>
        void ICloneHook.AfterClone(Component source) { owned = new bool[shared.Length]; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipY { get; set; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount
        {
            get { return points.Length; }
            set { System.Array.Resize(ref points, Mathf.Max(0, value)); }
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            points[index] = position;
        }
    }

    public class MeshFilter : Component { }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly List<string> names = new List<string> { null };

        Shader(string name) { this.name = name; }

        /// <summary>Every shader is found: a placeholder named after what was asked for.</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader(name);
            return s;
        }
        /// <summary>A number for a property name, given out in the order names are first seen (from 1).</summary>
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) { id = names.Count; names.Add(name); ids[name] = id; }
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();
        readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, Vector2> offsets = new Dictionary<int, Vector2>();
        static readonly int MainTex = Shader.PropertyToID("_MainTex"), ColorId = Shader.PropertyToID("_Color");

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
            colors[ColorId] = Color.white;
        }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.textures) textures[p.Key] = p.Value;
            foreach (var p in source.colors) colors[p.Key] = p.Value;
            foreach (var p in source.floats) floats[p.Key] = p.Value;
            foreach (var p in source.offsets) offsets[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        /// <summary>The "_Color" property.</summary>
        public Color color { get { return GetColor(ColorId); } set { SetColor(ColorId, value); } }
        /// <summary>The "_MainTex" property.</summary>
        public Texture mainTexture { get { return GetTexture(MainTex); } set { SetTexture(MainTex, value); } }
        public Vector2 mainTextureOffset
        {
            get { return offsets.TryGetValue(MainTex, out Vector2 v) ? v : Vector2.zero; }
            set { offsets[MainTex] = value; }
        }

        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { textures[nameID] = value; }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return textures.TryGetValue(nameID, out Texture t) ? t : null; }
        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { colors[nameID] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return colors.TryGetValue(nameID, out Color c) ? c : Color.clear; }
        public void SetFloat(string name, float value) { floats[Shader.PropertyToID(name)] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(Shader.PropertyToID(name), out float f) ? f : 0f; }
    }

    /// <summary>Gizmos are drawn only in the editor, which is not here: the calls are accepted.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
