// Stand-in for Easy Touch's control input (ETCInput): not its code, written from the game's calls.
// Its on-screen joysticks and buttons are virtual axes and buttons that the host sets
// (Engine.SetAxis, Engine.SetButton); this class reads them.
using UnityEngine;

public static class ETCInput
{
    /// <summary>The value of a virtual axis (a joystick direction), 0 when the host has not set it.</summary>
    public static float GetAxis(string axisName)
    {
        return Input.axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    /// <summary>Whether a virtual button is held.</summary>
    public static bool GetButton(string buttonName)
    {
        return Input.GetButton(buttonName);
    }
}
