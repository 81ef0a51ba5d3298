using UnityEngine;

/// <summary>
/// Enables pick-up of the brush by turning on its collider and the pickup button.
/// </summary>
public class PaintBrushBehavior : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

   public void StartBehavior()
   {
        gameObject.GetComponent<BoxCollider>().enabled = true;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
   }
}
