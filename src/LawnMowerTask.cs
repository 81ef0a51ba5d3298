/*
 * Lets the player take a mower. Attaching plays its sound if enabled, triggers the cutter
 * animation and smoke, then after one second parents the mower to the player at a fixed offset and
 * advances the objective. Detaching unparents it and returns the player to the normal animation.
 */
using UnityEngine;

/// <summary>
/// A toggle. The first call starts the mower and attaches it after one second, and the next call
/// once it is attached detaches it.
/// </summary>
public class LawnMowerTask : MonoBehaviour
{
	public bool Attached;
	public bool lookRotate;
	public GameObject Leaves;
	public GameObject Smoke;
	GameObject _player;
	public void AttachWithPlayer(GameObject player)
	{
		// IsInvoking blocks a second start during the one-second wait, while Attached is still
		// false.
		if (!Attached && !IsInvoking("Attach"))
		{
			if (UserPrefs.isSound)
			{
				GetComponent<AudioSource>().Play();
			}
			_player = player;
			 player.GetComponent<HandPosition>().lookRotate = true;
			Invoke("Attach", 1.0f);
			_player.GetComponent<Animator>().SetTrigger("cutter");
			Smoke.SetActive(true);
		}
		else if(Attached)
		{
			if (UserPrefs.isSound)
			{
				GetComponent<AudioSource>().Stop();
			}
			DeAttach();
			_player.GetComponent<Animator>().SetTrigger("normal");
			Smoke.SetActive(false);
		}
	} 

	public void Attach()
	{
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		_player.GetComponent<HandPosition>().lookRotate = false;
		// setPosition must run after SetParent, since its values are local to the player.
		transform.SetParent(_player.transform);
		setPosition();
		Attached = true;
	}

	public void DeAttach()
	{
		transform.SetParent(null);
		Attached = false;
		_player.GetComponent<HandPosition>().lookRotate = false;
	}

	public void LeaveShowHide(bool value)
	{
		Leaves.SetActive(value);
	}

	void setPosition()
	{
		transform.localPosition = new Vector3(0.1f, 0.52f, 1.03f);
		transform.localEulerAngles = new Vector3(270.01f, 123.69f, 0.0f);
	}
}
