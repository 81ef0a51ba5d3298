using UnityEngine;

/// <summary>
/// Scrolls the main texture offset on X at 0.22 units per second; Y stays fixed at 1.
/// </summary>
public class TextureAnimation : MonoBehaviour
{
    public Renderer rend;
    float scaleX = 1;
    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // This keeps decreasing without wrapping, so after 100 seconds the offset is -21.
        scaleX -= Time.deltaTime * 0.22f;
        // Reading .material makes an instance of the material for this renderer.
        rend.material.mainTextureOffset = new Vector2(scaleX, 1);
    }
}
