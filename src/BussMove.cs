/*
 * While BusMove is true, each frame moves the bus forward at 4 units per second along its local
 * forward axis, sets every wheel's move flag, and hides the kids.
 */
using UnityEngine;

public class BussMove : MonoBehaviour
{

    public bool BusMove;
    public Transform finalPoint;
    public WheelRotate[] wheel;
    public GameObject[] kids;
    /// <summary>
    /// kidHide makes hideKids deactivate the kids only on the first frame the bus moves.
    /// </summary>
    bool kidHide;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        if (BusMove)
        {

            hideKids();
            foreach (WheelRotate Wheel in wheel)
            {
                Wheel.move = true;
            }
            transform.Translate(Vector3.forward * Time.deltaTime * 4f);
        }

    }

    void hideKids()
    {
        if (!kidHide)
        {
            kidHide = true;
            foreach (GameObject _kid in kids)
            {
                _kid.SetActive(false);

            }
        }
    }
}
