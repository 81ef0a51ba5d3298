/*
 * Forwards a plate pickup to the MakeTableTask on dropPos, enabling that spot.
 */
using UnityEngine;

public class PickPlate : MonoBehaviour
{
    public GameObject dropPos;
    public void PlatePicked()
    {
        dropPos.GetComponent<MakeTableTask>().PickedPlate();
        
    }
}
