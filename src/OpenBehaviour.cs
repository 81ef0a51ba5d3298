/*
 * Eases Object toward Target while open is true and back to its starting pose while it is false.
 * OpenDoor is the entry point: it notifies a parent FridgeTask if there is one and schedules
 * Trigger, which sets open and plays the door sound.
 */
using UnityEngine;
using DG.Tweening;

public class OpenBehaviour : MonoBehaviour
{
	public bool open;
	bool openPending;

	public Transform Target;

	public Transform Object;

	Vector3 LastPosition, LastRotation;

	void Start()
	{
		// This world position and local rotation are what the closed state returns to.
		LastPosition = Object.position;
		LastRotation = Object.localEulerAngles;
	}

	public void OpenDoor()
	{
		if (!openPending && !open)
		{
			if (GetComponentInParent<FridgeTask>())
			{
				GetComponentInParent<FridgeTask>().Open();
			}
			// An Invoke with zero delay runs Trigger on a later frame. Meanwhile openPending blocks
			// repeat calls, and Trigger clears it again.
			Invoke("Trigger", 0f);
			openPending = true;
		}
	}

	void Trigger()
	{
		open = true;
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DOOR_OPENING_SOUND);
        openPending = false;
	}

	void Update()
	{
		if (open)
		{
			// Lerping from the current value by deltaTime times 2 each frame gives an ease-out
			// that nears the target without a fixed end time.
			Object.position = Vector3.Lerp(Object.position, Target.position, Time.deltaTime * 2);
			Object.localEulerAngles = Vector3.Lerp(Object.localEulerAngles, Target.localEulerAngles, Time.deltaTime * 2);
		}
		if (!open)
		{
            Object.position = Vector3.Lerp(Object.position, LastPosition, Time.deltaTime * 2);
            Object.localEulerAngles = Vector3.Lerp(Object.localEulerAngles, LastRotation, Time.deltaTime * 2);
		}
	}
}
