/*
 * Runs a tap-to-pour paint step. StartBehavior moves the camera to camPos, frees it from
 * following, pushes the player back, blocks picking and running, and enables tapping. Each tap
 * within 3 units on the blue or yellow bucket tilts it and shows its paint effect between one and
 * two seconds; once both are poured, StopBehavior unlocks the green bucket and restores controls
 * and camera, and the objective advances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaintTask : MonoBehaviour
{

    public GameObject blueBucket, yellowBucket, greenBucket, camPos;
    public bool tapCheck;
    bool blueCheck, yellowCheck;
    public GameObject glow1, glow2;
	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Taps are read only between StartBehavior and the moment both buckets are done.
        if (tapCheck == true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The ray reaches only 3 units from the camera, so farther buckets ignore taps.
                if (Physics.Raycast(ray, out hit, 3))
                {
                    if (hit.transform.gameObject.name == "PaintBucketBlue")
                    {
                        blueBucket.GetComponent<Animator>().SetBool("turnBucket", true);
                        blueCheck = true;
                        // The two coroutines turn the bucket's first child on after 1 second and
                        // off after 2, so the pour shows for one second.
                        StartCoroutine(StartStopPaintEffect(blueBucket, true, 1.0f));
                        StartCoroutine(StartStopPaintEffect(blueBucket, false, 2f));
                        // changeBucket runs in parallel and checks for completion after 2 seconds.
                        StartCoroutine(changeBucket(blueBucket));
                    }

                    else if (hit.transform.gameObject.name == "PaintBucketYellow")
                    {
                        yellowBucket.GetComponent<Animator>().SetBool("turnBucket", true);
                        yellowCheck = true;
                        StartCoroutine(StartStopPaintEffect(yellowBucket, true, 1.0f));
                        StartCoroutine(StartStopPaintEffect(yellowBucket, false, 2f));
                        StartCoroutine(changeBucket(yellowBucket));
                    }
                }
            }
        }
    }

    public void StartBehavior()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        gameObject.GetComponent<BoxCollider>().enabled = false;
		SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		Camera.main.GetComponent<SmoothFollow>().Free = true;
        Camera.main.transform.position = camPos.transform.position;
        Camera.main.transform.localEulerAngles = camPos.transform.localEulerAngles;
        GameObject.FindGameObjectWithTag("Player").transform.Translate(Vector3.back);
        FindObjectOfType<InteractionManager>().isBussyinPicking = true;
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
        tapCheck = true;
    }

    IEnumerator changeBucket(GameObject g)
    {
        yield return new WaitForSeconds(2);
        // Clearing loop stops the pour particles from repeating.
        g.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().loop = false;
        g.GetComponent<Animator>().SetBool("turnBucket", false);
        // tapCheck is cleared before the wait so that only one coroutine finishes the step, even
        // if both buckets were tapped close together.
        if (yellowCheck == true && blueCheck == true && tapCheck == true)
        {
            tapCheck = false;
            yield return new WaitForSeconds(1);
            StopBehavior();
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }
    IEnumerator StartStopPaintEffect(GameObject g, bool value, float time)
    {
        yield return new WaitForSeconds(time);
        g.transform.GetChild(0).gameObject.SetActive(value);

    }

    void StopBehavior()
    {
        greenBucket.GetComponent<BoxCollider>().enabled = true;
        // The first child's material takes the texture of the second child's material.
        greenBucket.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().material.mainTexture = greenBucket.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().material.mainTexture;
        FindObjectOfType<InteractionManager>().isBussyinPicking = false;
		SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, true);
		Camera.main.GetComponent<SmoothFollow>().Free = false;
    }
}
