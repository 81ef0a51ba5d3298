/*
 * Looks up inspector-assigned sprites by exact name with a linear scan, returning null on no
 * match, and can destroy the MainMenu-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReferenceScript : MonoBehaviour
{
    public Sprite[] sprites;

    private void DestroyMainMenu()
    {
        Destroy(GameObject.FindWithTag("MainMenu"));
    }

    internal Sprite GetSprite(string name)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name.Equals(name)) return sprites[i];
        }
        return null;
    }
}
