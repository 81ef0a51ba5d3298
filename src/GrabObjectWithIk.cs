/*
 * Runs the player's pick-up and put-down with Final IK hand effectors. GrabObject or UnGrabObject
 * first turns the character toward a target. Once it faces the target, Update either raises the
 * hand weight from 0 to 1, or slides the held object to its ground transform and then lowers the
 * weight. When a ramp ends, GrabOver parents the object to the player, or UnGrabOver restores its
 * parent. LateUpdate pushes the targets and the weight into the solver, and pc.isBusy stays true
 * for the whole sequence.
 */
using UnityEngine;
using RootMotion.FinalIK;
using DG.Tweening;


public class GrabObjectWithIK : MonoBehaviour
{
    [Header("Grabing")]
    public float grabSmoothing = 1f;
    public float grabRotationObjectSmoothing = 1f;
    public float objectMoveSmoothing = 1f;
    public float lookRotationSmoothing = 1f;
    public AnimationCurve animCurve;
    public Transform objectGrabedPosition;

    Transform leftHandTarget;
    Transform rightHandTarget;
    Transform objectToGrab;
    Transform objectUnGrabedPosition;
    FullBodyBipedIK ik;
    PlayerController pc;
    HandPosition hp;
    float weight;
    float interpolateTimeForGrabbing;
    float minimumForGrabbing;
    /// <summary>
    /// Direction of the weight ramp: 1 marks a pick-up and makes the end call GrabOver; 0 marks a
    /// release and calls UnGrabOver.
    /// </summary>
    float maximumForGrabbing = 1;
    bool grab;
    /// <summary>
    /// One-shot guard for the end callback. The clamped time sits at 1 and passes the &gt; 1 test
    /// again every later frame.
    /// </summary>
    bool grabing = true;
    bool moveObjectToGrabPos;
    bool moveObjectToGroundPos;
    float interpolateTimeForObjectMoving;

    bool lookAtObject;
    Vector3 lookAtObjectPosition;
    float _time;
    Quaternion StartingRotaiton;
    Transform originalParentOfPickedObject;

    private void Start()
    {
        ik = GetComponent<FullBodyBipedIK>();
        pc = GetComponent<PlayerController>();
        hp = GetComponent<HandPosition>();
    }


    void Update()
    {
        //Do smoothing by weight
        if (grab)
        {
            // The weight is sampled before the time advances. With grabSmoothing 1 at 60 fps the
            // time grows by about 0.017 per frame, so a ramp lasts roughly one second.
            weight = Mathf.Lerp(minimumForGrabbing, maximumForGrabbing, interpolateTimeForGrabbing);
            interpolateTimeForGrabbing += grabSmoothing * Time.deltaTime;
            if (interpolateTimeForGrabbing > 1 && grabing)
            {
                grabing = false;
                if (maximumForGrabbing == 1)
                    GrabOver();
                else
                    UnGrabOver();
            }
            interpolateTimeForGrabbing = Mathf.Clamp(interpolateTimeForGrabbing, 0f, 1f);
        }
        else
        {
            weight = 0;
            interpolateTimeForGrabbing = 0;
        }

        //Moving object to hand position and rotation
        if (moveObjectToGrabPos)
        {
            // Each frame closes objectMoveSmoothing * deltaTime of the remaining gap, about 1.7%
            // at value 1 and 60 fps. The object approaches the target but never lands on it
            // exactly, so a 2-second Invoke ends the slide.
            objectToGrab.position = Vector3.Lerp(objectToGrab.position, objectGrabedPosition.position, objectMoveSmoothing * Time.deltaTime);
            objectToGrab.rotation = Quaternion.Lerp(objectToGrab.rotation, objectGrabedPosition.rotation, Time.deltaTime * grabRotationObjectSmoothing);
        }
        //Moving object back to original position and rotation
        if (moveObjectToGroundPos)
        {
            objectToGrab.position = Vector3.Lerp(objectToGrab.position, objectUnGrabedPosition.position, objectMoveSmoothing * Time.deltaTime);
            objectToGrab.rotation = Quaternion.Lerp(objectToGrab.rotation, objectUnGrabedPosition.rotation, Time.deltaTime * grabRotationObjectSmoothing);
        }

        //Do smoothing to look towards object
        if (lookAtObject)
        {
            Vector3 lookVec = lookAtObjectPosition - transform.position;

            // The rotation is built before y is zeroed, so it can include pitch. The next lines
            // keep only yaw, and the angle test uses the flattened vector.
            Quaternion rot = Quaternion.LookRotation(lookVec);
            lookVec.y = 0;
            _time += Time.deltaTime * lookRotationSmoothing;
            transform.rotation = Quaternion.Lerp(StartingRotaiton, rot, animCurve.Evaluate(_time));
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

            // The turn ends within 1 degree. Comparing the target with the held object's position,
            // using Unity's approximate Vector3 ==, decides between pick-up and drop.
            if (Vector3.Angle(transform.forward, lookVec) < 1)
            {
                if (lookAtObjectPosition == objectToGrab.position)
                {
                    PickUpObject();
                }
                else
                {
                    DropObject();
                }
            }
        }
    }

    [ContextMenu("GrabObject")]
    public void GrabObject()
    {
        // Locks the player and reads the hand targets and the item from HandPosition, which must
        // already be set. The motion parameter is zeroed to stop locomotion.
        pc.isBusy = true;
        _time = 0;
        StartingRotaiton = transform.rotation;
        leftHandTarget = hp.ikp.leftHandTarget;
        rightHandTarget = hp.ikp.rightHandTarget;
        this.objectToGrab = hp.itemToBePicked.transform;
        lookAtObjectPosition = objectToGrab.position;
        lookAtObject = true;
        pc.ani.SetFloat("motion", 0);
    }

    [ContextMenu("UnGrabObject")]
    public void UnGrabObject()
    {
        pc.isBusy = true;
        _time = 0;
        StartingRotaiton = transform.rotation;
        // The put-down spot comes from hp.itemToBePicked, so the caller sets it first;
        // objectToGrab stays as the last pick-up left it.
        objectUnGrabedPosition = hp.itemToBePicked.transform;
        lookAtObjectPosition = objectUnGrabedPosition.position;

        lookAtObject = true;
        pc.ani.SetFloat("motion", 0);
    }


    void PickUpObject()
    {
        lookAtObject = false;
        objectToGrab.forward = transform.forward;
        maximumForGrabbing = 1;
        minimumForGrabbing = 0;
        interpolateTimeForGrabbing = 0;
        grab = true;
        grabing = true;

    }
    void DropObject()
    {
        lookAtObject = false;
        moveObjectToGroundPos = true;
        // Invoke finds the method by its name string, so renaming ResetGroundObjectBool breaks
        // this without an error.
        Invoke("ResetGroundObjectBool", 2);
    }
    void MoveBackToNormal()
    {
        // Reverses the ramp to go from 1 to 0 while grab stays true; it ends in UnGrabOver.
        maximumForGrabbing = 0;
        minimumForGrabbing = 1;
        interpolateTimeForGrabbing = 0;
        grabing = true;
    }
    void ResetGroundObjectBool()
    {
        moveObjectToGroundPos = false;
        MoveBackToNormal();
    }
    void ResetGrabObjectBool()
    {
        moveObjectToGrabPos = false;
        pc.isBusy = false;
    }
    void GrabOver()
    {
        // The parent is saved so UnGrabOver can restore it. Reparenting makes the object follow
        // the player.
        originalParentOfPickedObject = objectToGrab.parent;
        objectToGrab.parent = this.transform;
        moveObjectToGrabPos = true;
        hp.ikp.isPicked = true;
        if (FindObjectOfType<CleanHouse>())
        {
            FindObjectOfType<CleanHouse>().SetNextItem();
        }
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, true);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        GetComponent<InteractionManager>().isBussyinPicking = false;
        Invoke("ResetGrabObjectBool", 2);
    }
    void UnGrabOver()
    {
        objectToGrab.parent = originalParentOfPickedObject;
        // Clearing grab zeroes the weight and releases both effectors. hp.ikp and itemToBePicked
        // are nulled, so they must be set again before the next GrabObject.
        grab = false;
        hp.ikp.isPicked = false;
        hp.itemToBePicked = null;
        hp.ikp = null;
        pc.isBusy = false;
        if (FindObjectOfType<CleanHouse>())
        {
            FindObjectOfType<CleanHouse>().SetNextItem();
        }
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, true);

        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
        GetComponent<InteractionManager>().isBussyinPicking = false;
    }
    private void LateUpdate()
    {
        // Each hand is driven only if its target exists, so a one-handed item moves only one
        // effector.
        if (grab)
        {
            if (leftHandTarget)
            {
                ik.solver.leftHandEffector.position = leftHandTarget.position;
                ik.solver.leftHandEffector.rotation = leftHandTarget.rotation;

                ik.solver.leftHandEffector.positionWeight = weight;
                ik.solver.leftHandEffector.rotationWeight = weight;
            }

            if (rightHandTarget)
            {
                ik.solver.rightHandEffector.position = rightHandTarget.position;
                ik.solver.rightHandEffector.rotation = rightHandTarget.rotation;

                ik.solver.rightHandEffector.positionWeight = weight;
                ik.solver.rightHandEffector.rotationWeight = weight;
            }
        }
        else
        {
            // Outside a grab the weight is 0, which turns both effectors off.
            ik.solver.leftHandEffector.positionWeight = weight;
            ik.solver.leftHandEffector.rotationWeight = weight;
            ik.solver.rightHandEffector.positionWeight = weight;
            ik.solver.rightHandEffector.rotationWeight = weight;
        }
    }
}
