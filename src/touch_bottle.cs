/*
 * Lets a mouse click select an object whose name contains "bottle" within 3 units of the main
 * camera. It records the object's position and rotation and fires its "Use" trigger. Start sets
 * bottleSelected to true, and clicks are only checked while it is false; after one selection it is
 * true again.
 */
using UnityEngine;

public class touch_bottle : MonoBehaviour
{
    public GameObject plate;
    public bool bottleSelected;
    Vector3 pos;
    Quaternion rot;
    GameObject bottle;

    
    // Start is called before the first frame update
    void Start()
    {
        bottleSelected = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !bottleSelected)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only hits within 3 units count, and only the first collider along the ray is tested
            // for the name.
            if (Physics.Raycast(ray, out hit,3))
            {
                if (hit.transform.name.Contains("bottle"))
                {
                    bottleSelected = true;
                    bottle = hit.collider.gameObject;
                    pos = hit.transform.position;
                    rot = hit.transform.rotation;
                    hit.collider.gameObject.GetComponent<Animator>().SetTrigger("Use");
                }
            }
        }
    }

}
