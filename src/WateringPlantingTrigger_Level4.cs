/*
 * When a collider whose name contains DAD_End enters, notifies the first of Level4_Seeds,
 * Level4_Watering or Env_WateringCan in the scene. Only the Level4_Seeds case destroys this
 * trigger, so the other two can fire again on later entries.
 */
using UnityEngine;

public class WateringPlantingTrigger_Level4 : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("DAD_End"))
        {
            if (FindObjectOfType<Level4_Seeds>())
            {
                FindObjectOfType<Level4_Seeds>().DadReached();
                Destroy(this.gameObject);
            }
            else if (FindObjectOfType<Level4_Watering>())
            {
                FindObjectOfType<Level4_Watering>().DadReached();
            }
            else if (FindObjectOfType<Env_WateringCan>())
            {
                FindObjectOfType<Env_WateringCan>().DadReached();
            }
        }
    }
}
