using UnityEngine;

/// <summary>
/// Clears a layer (snow, soil) painted in a texture whose alpha is what is left of it. Each stroke
/// clears a brush-sized spot with Cleaner.ShovelClean, and percentageDone is the share of the
/// layer's covered pixels that has been cleared since the start (0 to 1).
/// </summary>
public class CleanerTool : MonoBehaviour
{
    public Texture2D texture;
    /// <summary>
    /// The depth map handed to Cleaner; the texture itself when not set.
    /// </summary>
    public Texture2D refTexture;
    /// <summary>
    /// Half the brush's width and height, in pixels.
    /// </summary>
    public Vector2 brushSize = new Vector2(16f, 16f);
    public float hardness = 1f;
    public float percentageDone;

    /// <summary>
    /// A pixel counts as still covered while its alpha is above this.
    /// </summary>
    const float CoveredAlpha = 0.5f;
    int coveredAtStart = -1;

    void Start()
    {
        CountStart();
    }

    /// <summary>
    /// Clears one brush spot at uv (0 to 1 across the texture) and updates percentageDone.
    /// </summary>
    public void CleanAt(Vector2 uv)
    {
        if (!texture)
        {
            return;
        }
        CountStart();
        Vector2 pixel = new Vector2(Mathf.Clamp01(uv.x) * texture.width, Mathf.Clamp01(uv.y) * texture.height);
        Cleaner.ShovelClean(texture, refTexture ? refTexture : texture, pixel, brushSize, hardness);
        texture.Apply();
        percentageDone = coveredAtStart > 0 ? 1f - (float)CountCovered() / coveredAtStart : 1f;
    }

    void CountStart()
    {
        if (coveredAtStart < 0 && texture)
        {
            coveredAtStart = CountCovered();
        }
    }

    int CountCovered()
    {
        Color[] pixels = texture.GetPixels(0, 0, texture.width, texture.height);
        int covered = 0;
        for (int i = 0; i < pixels.Length; i++)
        {
            if (pixels[i].a > CoveredAlpha)
            {
                covered++;
            }
        }
        return covered;
    }
}
