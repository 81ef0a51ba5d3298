using UnityEngine;


/// <summary>
/// Handles glow on the target positions corresponding to decor items.
/// </summary>
public class DropPlaceTargets : MonoBehaviour
{
    public GameObject glow1;
    public GameObject glow2;
    public GameObject glow3;
    public GameObject glow4;
    public GameObject glow5;
    public GameObject glow6;


    /// <summary>
    /// Call it to enable/disable glow.
    /// </summary>
    /// <param name="glow">Corresponding Decor item glow.</param>
    /// <param name="val">Boolean val.</param>
    public void ActivateGlow(string glow, bool val)
    {
        // Each Deco name maps to one glow; unknown names are ignored.
        switch (glow)
        {
            case "Deco1":
                glow1.SetActive(val);
                break;
            case "Deco2":
                glow2.SetActive(val);
                break;
            case "Deco3":
                glow3.SetActive(val);
                break;
            case "Deco4":
                glow4.SetActive(val);
                break;
            case "Deco5":
                glow5.SetActive(val);
                break;
            case "Deco6":
                glow6.SetActive(val);
                break;
            default:
                break;
        }
    }
}
