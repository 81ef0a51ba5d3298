using UnityEngine;

public class DirectionalArrowController : MonoBehaviour
{

    public Transform target;
    private Transform arrow;
    private bool isArrowAllowed = false;

    void Awake()
    {
        arrow = transform;
    }
    // Start is called before the first frame update
    void Start()
    {
        if (!isArrowAllowed)
        {
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (!target)
        {
            return;
        }
        //Get our relative position to our target and make our arrow look there.
        Quaternion rotate = Quaternion.LookRotation(target.position - arrow.position);

        // Keep only yaw so the arrow stays level whatever the target's height.
        rotate = Quaternion.Euler(0, rotate.eulerAngles.y, 0);

        //slerp to the desired rotation over time
        arrow.rotation = Quaternion.Slerp(arrow.rotation, rotate, Time.deltaTime * 10);

        Vector3 rotation = arrow.eulerAngles;
        rotation.Set(0, arrow.eulerAngles.y, 0);

    }
    public void ShowArrow()
    {
        if (isArrowAllowed)
        {
            enabled = true;
            arrow.GetChild(0).gameObject.SetActive(true);
        }

    }
    public void HideArrow()
    {
        // Disabling the component stops Update, freezing the arrow's heading while hidden.
        enabled = false;
        arrow.GetChild(0).gameObject.SetActive(false);


    }

    public void AssignTarget(Transform targetObj)
    {
        target = targetObj;
    }

    public void DisableArrow()
    {
        gameObject.SetActive(false);
    }
}
