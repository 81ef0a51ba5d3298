// Stand-in for the Standard Assets' cross-platform input (CrossPlatformInputManager): not its code,
// written from the game's calls. Its on-screen buttons are virtual buttons that the host presses and
// releases (Engine.SetButton); this class reads them and can release one.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        /// <summary>Whether the virtual button is held.</summary>
        public static bool GetButton(string name) { return Input.GetButton(name); }

        /// <summary>Whether the virtual button went down this frame.</summary>
        public static bool GetButtonDown(string name) { return Input.ButtonDown(name); }

        /// <summary>Releases the virtual button, as lifting the finger from it would.</summary>
        public static void SetButtonUp(string name) { Input.SetButton(name, false); }
    }
}
