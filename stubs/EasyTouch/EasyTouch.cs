// Stand-in for the Easy Touch gesture library (EasyTouch): not its code, written from the game's calls.
// A tap from the host (Engine.Tap(gameObject), which raises Engine.Tapped) becomes an On_SimpleTap
// gesture whose pickedObject is the tapped object, when auto-select is on and the object's layer is
// in the 3D pickable layers (all layers unless the game changes them).
using UnityEngine;

public static class EasyTouch
{
    public delegate void SimpleTapHandler(Gesture gesture);

    static SimpleTapHandler simpleTap;
    static bool enableAutoSelect = true;
    static bool autoUpdatePickedObject = true;
    static LayerMask pickableLayers3D = -1;

    /// <summary>A short tap on the screen.</summary>
    public static event SimpleTapHandler On_SimpleTap
    {
        add { ListenToHost(); simpleTap += value; }
        remove { simpleTap -= value; }
    }

    // Subscribed when a handler is added (not once for all), since Engine.Reset clears the host's event.
    static void ListenToHost()
    {
        Engine.Tapped -= OnHostTap;
        Engine.Tapped += OnHostTap;
    }

    static void OnHostTap(GameObject target)
    {
        var gesture = new Gesture();
        if (enableAutoSelect && target != null && (pickableLayers3D.value & (1 << target.layer)) != 0) gesture.pickedObject = target;
        simpleTap?.Invoke(gesture);
    }

    /// <summary>Whether a gesture picks the object under the finger.</summary>
    public static void SetEnableAutoSelect(bool enable) { enableAutoSelect = enable; }

    /// <summary>Whether the picked object is looked up again while the finger moves (a tap does not move).</summary>
    public static void SetAutoUpdatePickedObject(bool value) { autoUpdatePickedObject = value; }

    /// <summary>The layers whose 3D objects a gesture can pick.</summary>
    public static LayerMask Get3DPickableLayer() { return pickableLayers3D; }
    public static void Set3DPickableLayer(LayerMask mask) { pickableLayers3D = mask; }

    internal static void Reset()
    {
        simpleTap = null;
        enableAutoSelect = true;
        autoUpdatePickedObject = true;
        pickableLayers3D = -1;
    }
}
