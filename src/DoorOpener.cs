/*
 * Animates a door mesh between its current pose and an Open or Close transform, either by sliding
 * its position or by rotating it. Start resolves the target mesh, its DoorMesh and the two end
 * transforms. Open and Close stop any running animation and start a coroutine that plays a sound,
 * interpolates over about 1/speed seconds and then raises the static onDoorOpen event with the new
 * state. In Auto mode, a trigger entered by the player or certain NPCs opens the door once and
 * records this opener on the DoorMesh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpener : MonoBehaviour
{
    /// <summary>
    /// Progress grows by speed per second, so an animation takes about 1/speed seconds: speed 2
    /// gives 0.5 s, and speed 0 never finishes.
    /// </summary>
    public float speed = 1;
    public Transform targetMesh;
    [HideInInspector]
    public DoorMesh doorMesh;
    [Header("Add 'DoorMesh' script to Target")]
    public string targetName;
    public bool playDoorSound = true;
    /// <summary>
    /// Auto lets OnTriggerEnter open the door; Manual leaves it to calls to Open.
    /// </summary>
    public DoorOpenCondition openCondition = DoorOpenCondition.Manual;
    public Transform OpenPosition;
    public Transform ClosePosition;
    public AnimationCurve curve;
    public string TaskName;
   
    public bool isOpen;
    /// <summary>
    /// Seconds waited before opening starts; closing has no delay.
    /// </summary>
    public float openDelay;
    /// <summary>
    /// Read only by the rotate branch of CloseDoor; opening rotates in world space.
    /// </summary>
    public bool UseLocalRotation;
    public enum DoorOpenType
    {
        Slide, Rotate
    }
    public enum DoorOpenCondition
    {
        Auto, Manual
    }

    public DoorOpenType Type;
    /// <summary>
    /// Raised after an animation finishes, with true after opening, false after closing, and
    /// TaskName.
    /// </summary>
    public delegate void OnDoorOpen(bool isOpen, string taskName);
    public static event OnDoorOpen onDoorOpen;
    /// <summary>
    /// Raised as soon as Open is called, before openDelay and before the animation.
    /// </summary>
    public delegate void OnDoorOpening(string taskName, DoorOpener doorOpener);
    public static event OnDoorOpening onDoorOpening;

    void Start()
    {
        // Without a task name, events report the target's name instead.
        if (TaskName == string.Empty)
        {
            TaskName = targetName;
        }
        // With several DoorMesh objects in the scene, the one named targetName is used; with
        // exactly one, that one is used whatever targetName says. At least one DoorMesh must
        // exist.
        if (FindObjectsOfType<DoorMesh>().Length > 1)
        {
            targetMesh = GameObject.Find(targetName).transform;
            doorMesh = targetMesh.GetComponent<DoorMesh>();
        }
        else
        {
            targetMesh = FindObjectOfType<DoorMesh>().transform;
            doorMesh = targetMesh.GetComponent<DoorMesh>();
        }


        // Unassigned end poses fall back to children of this object named Open and Close.
        if (OpenPosition == null)
        {
            OpenPosition = transform.Find("Open");
        }

        if (ClosePosition == null)
        {
            ClosePosition = transform.Find("Close");
        }
    }

    [ContextMenu("Open")]
    public void Open()
    {
        if (onDoorOpening != null)
        {
            onDoorOpening(TaskName, this);
        }
        // Stopping first keeps a running close from fighting the open; the new animation starts
        // from wherever the mesh is now.
        StopAllCoroutines();
        StartCoroutine(OpenDoor());
    }

    [ContextMenu("Close")]
    public void Close()
    {
        StopAllCoroutines();
        StartCoroutine(CloseDoor());
    }

    IEnumerator OpenDoor()
    {
        yield return new WaitForSeconds(openDelay);
        if (playDoorSound)
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);
        }
        // This door also plays the car-door sound, after the generic one when playDoorSound is
        // set.
        if (targetName == "DadCarDoor")
        {
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CARDOOR);
        }
        if (Type == DoorOpenType.Slide)
        {
            float time = 0;

            // Lerp clamps its factor to 1, so the last frame lands exactly on the open pose even
            // when time overshoots, e.g. 0.98 + 0.05.
            Vector3 startPosition = targetMesh.position;
            Vector3 openPosition = OpenPosition.position;

            while (time < 1)
            {
                time += Time.deltaTime * speed;
                targetMesh.position = Vector3.Lerp(startPosition, openPosition, time);
                yield return null;
            }
            if (onDoorOpen != null)
            {
                onDoorOpen(true, TaskName);
            }
    
        }
        else
        {
            
            float time = 0;
            // Only the rotate branch looks up a missing mesh by name again.
            if (targetMesh == null)
            {
                targetMesh = GameObject.Find(targetName).transform;
            }
            Quaternion startRotation = targetMesh.rotation;
            Quaternion openRotation = OpenPosition.rotation;

            while (time < 1)
            {
                time += Time.deltaTime * speed;
                targetMesh.rotation = Quaternion.Lerp(startRotation, openRotation, time);
                yield return null;
            }
            if (onDoorOpen != null)
            {
                onDoorOpen(true, TaskName);
            }
        }

        yield return null;
    }

    IEnumerator CloseDoor()
    {
        if (playDoorSound)
        {
            // The car door makes no sound on closing.
            if (targetName != "DadCarDoor")
            {
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);
            }
         
        }
        if (Type == DoorOpenType.Slide)
        {
            float time = 0;

            Vector3 startPosition = targetMesh.position;
            Vector3 closePosition = ClosePosition.position;

            while (time < 1)
            {
                time += Time.deltaTime * speed;
                targetMesh.position = Vector3.Lerp(startPosition, closePosition, time);
                yield return null;
            }
            if (onDoorOpen != null)
            {
                onDoorOpen(false, TaskName);
            }
        }
        else
        {
            if(UseLocalRotation)
            {
                float time = 0;

                Quaternion startRotation = targetMesh.localRotation;
                Quaternion closeRotation = ClosePosition.localRotation;

                while (time < 1)
                {
                    time += Time.deltaTime * speed;
                    targetMesh.localRotation = Quaternion.Lerp(startRotation, closeRotation, time);
                    yield return null;
                }
                if (onDoorOpen != null)
                {
                    onDoorOpen(false, TaskName);
                }
            }
            else
            {
                float time = 0;

                Quaternion startRotation = targetMesh.rotation;
                Quaternion closeRotation = ClosePosition.rotation;

                while (time < 1)
                {
                    time += Time.deltaTime * speed;
                    targetMesh.rotation = Quaternion.Lerp(startRotation, closeRotation, time);
                    yield return null;
                }
                if (onDoorOpen != null)
                {
                    onDoorOpen(false, TaskName);
                }
            }
            
        }
        yield return null;
    }

    /// <summary>
    /// Opens only in Auto mode, only while both this opener and the DoorMesh are marked closed, and
    /// only for a collider carrying PlayerController, NPCFollow or NeighborController_Level13. Both
    /// flags are set afterwards, so later entries do nothing, including through another opener
    /// sharing the same mesh.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (openCondition == DoorOpenCondition.Auto)
        {
            if (!isOpen && !doorMesh.isDoorOpen)
            {
                if (other.GetComponent<PlayerController>() || other.GetComponent<NPCFollow>() || other.GetComponent<NeighborController_Level13>())
                {
                    Open();
                    isOpen = true;
                    doorMesh.isDoorOpen = true;
                    doorMesh.opener = this;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (openCondition == DoorOpenCondition.Auto)
        {
            if (!isOpen)
            {
                if (other.GetComponent<PlayerController>() || other.GetComponent<NPCFollow>())
                {
                    if (doorMesh.opener != null)
                    {
                    }

                }
            }
        }
    }
}
