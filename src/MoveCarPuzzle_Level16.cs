/*
 * Lets the player drag a puzzle car along one axis through its Rigidbody2D, driven by screen-space
 * pointer movement. ImageMouseDown, ImageMouseDrag and ImageMouseUp must come in that order,
 * because the press records the point the drag measures from. A press hides the four swipe hints
 * on the scene's Level16_Parking. A release turns the body Static shortly afterwards so the car
 * stays where it stopped. While isReached is set, all movement is skipped.
 */
using UnityEngine;

public class MoveCarPuzzle_Level16 : MonoBehaviour
{
    public bool isHorizontal;
    public bool isReached;

    private Rigidbody2D rigit;

    private Vector3 initPos;
    public DragType _type;
    /// <summary>
    /// Multiplier on the pixel drag distance, used only in force mode; velocity mode applies the
    /// raw distance.
    /// </summary>
    public float force = 1;
    public enum DragType
    {
        velocity,
        force
    }

    // Start is called before the first frame update
    void Start()
    {
        rigit = GetComponent<Rigidbody2D>();        
    }   
    
    public void ImageMouseDown()
    {
        // Cancels a StaticRB still pending from the previous release, so re-grabbing within 0.25 s
        // does not freeze the car mid-drag.
        CancelInvoke();
        if (FindObjectOfType<Level16_Parking>().DiffSwipeTutHorizontal.activeInHierarchy)
        {
            FindObjectOfType<Level16_Parking>().DiffSwipeTutHorizontal.SetActive(false);
        }

        if (FindObjectOfType<Level16_Parking>().DiffSwipeTutVertical.activeInHierarchy)
        {
            FindObjectOfType<Level16_Parking>().DiffSwipeTutVertical.SetActive(false);
        }

        if (FindObjectOfType<Level16_Parking>().EasySwipeTutHorizontal.activeInHierarchy)
        {
            FindObjectOfType<Level16_Parking>().EasySwipeTutHorizontal.SetActive(false);
        }

        if (FindObjectOfType<Level16_Parking>().EasySwipeTutVertical.activeInHierarchy)
        {
            FindObjectOfType<Level16_Parking>().EasySwipeTutVertical.SetActive(false);
        }

        if (!isReached)
        {
            rigit.isKinematic = false;
            initPos = Input.mousePosition;
            rigit.bodyType = RigidbodyType2D.Dynamic;
        }
    }

    public void ImageMouseDrag()
    {
        if (!isReached)
        {
            // Measured from the press point, not the last frame: 40 px right gives velocity (40,
            // 0), or adds force 40 × force on every drag call.
            Vector3 dragDistance = Input.mousePosition - initPos;
            if (isHorizontal)
            {
                if(_type == DragType.force)
                    rigit.AddForce(new Vector3(dragDistance.x * force, 0));
                else
                    rigit.velocity = new Vector3(dragDistance.x, 0);
            }
            else
            {
                if (_type == DragType.force)
                    rigit.AddForce(new Vector3(0, dragDistance.y * force));
                else
                    rigit.velocity = new Vector3(0, dragDistance.y);
            }
        }

    }
    void StaticRB()
    {
        rigit.bodyType = RigidbodyType2D.Static;
    }
    public void ImageMouseUp()
    {
        // The body stays Dynamic for 0.25 s so it can coast to rest before StaticRB locks it.
        Invoke("StaticRB", 0.25f);
        if (!isReached)
        {
            rigit.bodyType = RigidbodyType2D.Dynamic;
            Debug.LogError("mouseUp " + gameObject.name + " rb: " + rigit.bodyType);

            if (!isHorizontal)
            {
                if (!FindObjectOfType<Level16_Parking>().horizontalTut)
                {
                    FindObjectOfType<Level16_Parking>().horizontalTut = true;

                    // Picks the hint by restart count: an even count shows the Diff hint, an odd
                    // count the Easy one.
                    if ((UserPrefs.restartedCarPuzzle % 2) == 0)
                    {
                        FindObjectOfType<Level16_Parking>().DiffSwipeTutHorizontal.SetActive(true);
                    }
                    else
                    {
                        FindObjectOfType<Level16_Parking>().EasySwipeTutHorizontal.SetActive(true);
                    }
                }
                

            }
        }

    }
}
