/*
 * Toggles the fridge: opening enables the meat collider after one second, and closing cancels that
 * pending enable and disables the collider at once.
 */
using UnityEngine;

public class FridgeTask : MonoBehaviour
{
    public Collider MeatColliderActive;
    public bool isOPen;
    public void Open()
    {
        isOPen = !isOPen;
        if(isOPen)
        {
            Invoke(nameof(Active), 1);
        }
        else
        {
            CancelInvoke(nameof(Active));
            MeatColliderActive.enabled = false;
        }
    }
    void Active()
    {
        MeatColliderActive.enabled = true;
    }
}
