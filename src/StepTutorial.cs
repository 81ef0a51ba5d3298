using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Step counter of the level-0 movement tutorial (joystick, swipe, then the walk/run toggle),
/// shown as "step/steps".
/// </summary>
public class StepTutorial : MonoBehaviour
{
    public Text stepText;
    public int steps = 3;
    int step;

    public void ResetTutorial()
    {
        step = 0;
        stepText.text = step + "/" + steps;
    }

    public void UpdateTutorial()
    {
        step = Mathf.Min(step + 1, steps);
        stepText.text = step + "/" + steps;
    }
}
