/*
 * Lets the player pick a cleaning bottle by clicking it while the StainTask view is active. A hit
 * on an object whose name contains Bottle plays its Use animation. Five seconds later resetBottle
 * puts the bottle back, reopens clicks and compares its exact name with the bottle the machine's
 * stainType asks for. A match marks the machine as having material and restores the player and
 * camera; a wrong bottle shows a three-second hint.
 */
using UnityEngine;

public class TouchListener : MonoBehaviour
{
    public GameObject machine;
    bool show;
    public bool bottleSelected;

    void Start()
    {
        show = false;
        // Starts closed; StainTask.Wash opens it by clearing the flag.
        bottleSelected = true;
    }

    Vector3 pos;
    Quaternion rot;
    GameObject bottle;

    // Update is called once per frame
    void Update()
    {
        // Only one bottle can be in use at a time: the flag stays set until resetBottle runs.
        if (Input.GetMouseButtonDown(0) && !bottleSelected)
        {
            // The ray from the mouse position reaches three units from the main camera.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 3f))
            {
                if (hit.transform.name.Contains("Bottle"))
                {
                    bottleSelected = true;
                    bottle = hit.collider.gameObject;
                    // The pose is recorded before the Use animation moves the bottle, so
                    // resetBottle can undo it.
                    pos = hit.transform.position;
                    rot = hit.transform.rotation;
                    hit.collider.gameObject.GetComponent<Animator>().SetTrigger("Use");
                    Invoke("resetBottle", 5.0f);
                }
            }
        }
    }

    public void resetBottle()
    {
        bottle.transform.position = pos;
        bottle.transform.rotation = rot;
        bottleSelected = false;

        // stainType 1, 2 and 3 expect WaterBottle, VinegarBottle and DetergentBottle. The name
        // must match exactly here, while picking only needs Bottle somewhere in it.
        switch (machine.GetComponent<StainTask>().stainType)
        {
            case 1:
                if (bottle.transform.name == "WaterBottle")
                {
                    machine.GetComponent<StainTask>().hasMaterial = true;
                    machine.GetComponent<StainTask>().ResetMom();
                }
                else
                {
                    if (!show)
                    {
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong material, Choose another one...");
                        Invoke("HideShow", 3f);
                    }
                }
                break;

            case 2:
                if (bottle.transform.name == "VinegarBottle")
                {
                    machine.GetComponent<StainTask>().hasMaterial = true;
                    machine.GetComponent<StainTask>().ResetMom();
                }
                else
                {
                    if (!show)
                    {
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong material, Choose another one...");
                        Invoke("HideShow", 3f);
                    }
                }
                break;

            case 3:
                if (bottle.transform.name == "DetergentBottle")
                {
                    machine.GetComponent<StainTask>().hasMaterial = true;
                    machine.GetComponent<StainTask>().ResetMom();
                }
                else
                {
                    if (!show)
                    {
                        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Wrong material, Choose another one...");
                        Invoke("HideShow", 3f);
                    }
                }
                break;
        }
    }

    void HideShow()
    {
        show = false;
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Wrong material, Choose another one...");
    }
}
