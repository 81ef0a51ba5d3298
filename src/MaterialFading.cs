/*
 * Makes a material's alpha pulse forever. After startDelay, alpha rises toward targetAlpha and
 * falls back to 0 at fadeSpeed alpha units per second.
 */
using UnityEngine;

public class MaterialFading : MonoBehaviour
{
    public float startDelay;
    public float fadeSpeed;
    public float targetAlpha;
    public Material material;
    public Color color;

    private void Start()
    {
        // Without an assigned material, the renderer's material takes the inspector color as its
        // starting color and alpha. An assigned material keeps its own color.
        if (material == null)
        {
            material = GetComponent<Renderer>().material;
            material.color = color;
        }

        StartCoroutine(StartFading());
    }

    private System.Collections.IEnumerator StartFading()
    {
        yield return new WaitForSeconds(startDelay);
        int direction = 1;

        while (true)
        {
            // Direction flips only once a bound is crossed, so alpha can overshoot 0 or
            // targetAlpha by one frame's step before turning back.
            if (material.color.a <= 0)
            {
                direction = 1;
            }
            else if (material.color.a >= targetAlpha)
            {
                direction = -1;
            }

            Color newColor = material.color;
            newColor.a += Time.deltaTime * fadeSpeed * direction;
            material.color = newColor;

            yield return null;
        }
    }
}
