using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The connectivity puzzle board (pipes or power lines to the houses). PipeObject calls
/// check_houses and isPuzzleDone after each tile turn: the house tiles (tiles whose name contains
/// "house") show their connected sprite while every tile is connected, and their own sprite
/// otherwise. tutorialImg is the first-move hint that the first turn hides.
/// </summary>
public class handle_Connectivity : MonoBehaviour
{
    public GameObject tutorialImg;

    readonly Dictionary<PipeObject, Sprite> houseSprites = new Dictionary<PipeObject, Sprite>();

    public void check_houses()
    {
        bool done = isPuzzleDone();
        foreach (PipeObject pipe in FindObjectsOfType<PipeObject>())
        {
            if (!pipe.name.Contains("house"))
            {
                continue;
            }
            Image image = pipe.GetComponent<Image>();
            if (!image)
            {
                continue;
            }
            if (!houseSprites.ContainsKey(pipe))
            {
                houseSprites[pipe] = image.sprite;
            }
            image.sprite = done && pipe.connected ? pipe.connected : houseSprites[pipe];
        }
    }

    /// <summary>
    /// True when every tile on the board is connected.
    /// </summary>
    public bool isPuzzleDone()
    {
        PipeObject[] pipes = FindObjectsOfType<PipeObject>();
        if (pipes.Length == 0)
        {
            return false;
        }
        foreach (PipeObject pipe in pipes)
        {
            if (!pipe.isConnected)
            {
                return false;
            }
        }
        return true;
    }
}
