using UnityEngine;

/// <summary>
/// Handles the arrow flow.
/// </summary>
public class ArrowsController : MonoBehaviour
{
    public GameObject[] Arrows;
    public int current;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// To activate the next directional arrow in the hierarchy.
    /// </summary>
    public void ActivateNextArrows()
    {
        // Deactivating the current arrow first means a call past the end does nothing and never
        // indexes out of range.
        if (current < Arrows.Length)
        {
            Arrows[current].SetActive(false);
            current++;
        }

        // After the last arrow is hidden, current equals Arrows.Length and no arrow stays active.
        if (current < Arrows.Length)
        {
            Arrows[current].SetActive(true);
        }
    }
}
