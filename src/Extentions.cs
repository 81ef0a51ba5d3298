/*
 * Extension helpers that copy a target's world position and facing onto a Transform or GameObject,
 * or that zero a Transform's world or local position and rotation.
 */
using UnityEngine;
using UnityEngine.UI;


public static class Extentions
{
    public static void CopyTransform(this Transform _this, Transform target)
    {
        _this.position = target.position;
        // Setting forward rebuilds the rotation from the direction alone, so the target's roll
        // about that axis and its scale are not copied.
        _this.forward = target.forward;
    }
    public static void CopyTransform(this GameObject _this, GameObject target)
    {
        _this.transform.CopyTransform(target.transform);
    }
    public static void CopyTransform(this Transform _this, GameObject target)
    {
        _this.CopyTransform(target.transform);
    }
    /// <summary>
    /// Every overload funnels into the Transform-to-Transform version, so a change there applies to
    /// all of them.
    /// </summary>
    public static void CopyTransform(this GameObject _this, Transform target)
    {
        _this.transform.CopyTransform(target.transform);
    }
    public static void ResetTransform(this Transform _this)
    {
        _this.position = Vector3.zero;
        _this.rotation = Quaternion.identity;
    }
    public static void ResetLocalTransform(this Transform _this)
    {
        _this.localPosition = Vector3.zero;
        _this.localRotation = Quaternion.identity;
    }



}
