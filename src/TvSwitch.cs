/*
 * Turning the switch off disables it and hides the use button. 1.2 seconds later it falls under
 * gravity if it has a Rigidbody, toggles the TV and starts Dad's second walk.
 */
using UnityEngine;

public class TvSwitch : MonoBehaviour
{
    public void SwitchOff()
    {
        Invoke("TurnTvOff", 1.2f);
        gameObject.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
    }

    public void TurnTvOff()
    {
        if(gameObject.GetComponent<Rigidbody>())
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
        }
        FindObjectOfType<TvTask>().SwitchOnOrOff();
        StartCoroutine(FindObjectOfType<ShoppingTask>().StartSecondBehavior());
    }
}
