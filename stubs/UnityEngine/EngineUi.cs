// Stand-in for the Unity host: not part of Unity's API. Host hooks for the UI, audio and art parts of
// the engine stand-in: blank placeholder art, and tapping an on-screen button as a player would.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>A blank placeholder sound (missing art), of the given length in seconds.</summary>
        public static AudioClip BlankClip(string name, float length = 1f) { return new AudioClip(name, length); }

        /// <summary>A blank placeholder sprite (missing art).</summary>
        public static Sprite BlankSprite(string name) { return new Sprite(name); }

        /// <summary>Taps a button as a player would: only a button that is shown (active, on an enabled
        /// canvas, under no CanvasGroup that blocks it) and interactable is pressed, through
        /// button.onClick.Invoke(). Says whether it was pressed.</summary>
        public static bool Click(Button button)
        {
            if (button == null || !button.IsActive() || !button.IsInteractable()) return false;
            for (Transform t = button.transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) return false;
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled) return false;
            }
            // As in Unity, an exception in a listener is logged and the game goes on.
            try { button.onClick.Invoke(); }
            catch (System.Exception e) { ReportException(e, button, "onClick"); }
            return true;
        }

    }
}
