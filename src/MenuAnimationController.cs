using UnityEngine;
using DG.Tweening;

/// <summary>
/// Every member has an empty body, so calling any of them has no effect.
/// </summary>
public class MenuAnimationController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void hitsound()
    {
    }

    public void AttackHitEvent()
    {
    }

    public void AttackStartEvent()
    {
    }

    public void HideWeapon()
    {
    }
}
