using UnityEngine;

/// <summary>
/// In Awake, every listed object is set active when SwitchOn is true and inactive otherwise. Update
/// does nothing.
/// </summary>
public class SwitchOnOff : MonoBehaviour {

    public bool SwitchOn = false;
    public GameObject[] objects;

	void Awake () 
    {
        foreach(GameObject obj in objects)
        {
            if(SwitchOn)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
