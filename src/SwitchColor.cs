/*
 * Cross-fades an Image's color by its horizontal scale: above 0.3 it fades to targetColor, at or
 * below 0.3 back to intialColor, each fade taking 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchColor : MonoBehaviour
{
    public Color intialColor;
    public Color targetColor;
    public Image image;
    private bool isChangingColor;
    private bool colorChanged;

    // Start is called before the first frame update
    void Start()
    {
        isChangingColor = colorChanged = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The two flags make each fade start once per threshold crossing, not again on every frame
        // while the scale stays on the same side.
        if (image.transform.localScale.x>0.3f && !isChangingColor)
        {
            image.CrossFadeColor(targetColor, 0.2f, true, false);
            isChangingColor = true;
            colorChanged = false;
        }
        else if (image.transform.localScale.x <= 0.3f && !colorChanged)
        {
             image.CrossFadeColor(intialColor, 0.2f, true, false);
             isChangingColor = false;
             colorChanged = true;

        }

    }
}
