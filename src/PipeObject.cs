/*
 * Drives one rotatable tile of a pipe puzzle. Start stores the authored rotation as the solution,
 * scrambles non-house tiles to a random quarter turn and wires their button. Each click turns the
 * tile 90 degrees, recomputes isConnected and asks handle_Connectivity to recheck the houses and
 * completion.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PipeObject : MonoBehaviour
{
	public enum PipeType
	{
		straight,
		curve
	}

	public Sprite connected;
	private Sprite Unconnected;
	public PipeType type;
	private Button button;
	private Vector3 targetRotation;

	public bool isPartOfPath = false;
	public bool isConnected = false;

	private void Start()
	{
		Unconnected = GetComponent<Image>().sprite;
		targetRotation = transform.localEulerAngles;
		// Tiles with "house" in their name keep the authored rotation and get no click handler, so
		// they always start solved.
		if (!gameObject.name.Contains("house"))
		{
			transform.localEulerAngles = Random.Range(0, 4) * 90 * Vector3.forward;
			button = GetComponent<Button>();
			if (button)
			{
				button.onClick.AddListener(delegate
				{
					OnButtonClick();
				});
			}
		}
		CheckPipeConnected();
	}

	public void OnButtonClick()
	{
		if (FindObjectOfType<handle_Connectivity>() && FindObjectOfType<handle_Connectivity>().tutorialImg.activeInHierarchy)
		{
			FindObjectOfType<handle_Connectivity>().tutorialImg.SetActive(false);
		}
		StopAllCoroutines();
		transform.localEulerAngles += Vector3.forward * 90f;
		CheckPipeConnected();
		if (FindObjectOfType<handle_Connectivity>())
		{
			FindObjectOfType<handle_Connectivity>().check_houses();
			FindObjectOfType<handle_Connectivity>().isPuzzleDone();
		}
	}

	private IEnumerator RotateButton()
	{
		int startangle = Mathf.CeilToInt(transform.localEulerAngles.z / 90f) * 90;
		int targetAngle = startangle + 90;
		Quaternion startRotation = Quaternion.Euler(Vector3.forward * startangle);
		Quaternion targetRotation = Quaternion.Euler(Vector3.forward * targetAngle);
		float time = 0f;
		while (time < 1f)
		{
			time += Time.deltaTime;
			transform.rotation = Quaternion.Lerp(startRotation, targetRotation, time);
			yield return null;
		}
	}

	private void CheckPipeConnected()
	{
		if (type == PipeType.straight)
		{
			// Pipes off the path always count as connected. A straight pipe looks the same after a
			// half turn, so absolute cosines are compared: target 0 and current 180 both give 1
			// and match, while 90 gives 0 and differs by 1.
			isConnected = !isPartOfPath || Mathf.Abs(Mathf.Abs(Mathf.Cos(targetRotation.z * Mathf.Deg2Rad)) - Mathf.Abs(Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad))) < 0.1f;
		}
		else
		{
			// A curve must match within 15 degrees; DeltaAngle reads 0 and 360 as the same angle.
			isConnected = !isPartOfPath || Mathf.Abs(Mathf.DeltaAngle(targetRotation.z, transform.localEulerAngles.z)) < 15f;
		}
	}
}
