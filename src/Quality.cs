/*
 * On devices reporting under 1600 MB of system memory, cuts the camera's far clip and the
 * ManualCameraClipping default to 100 and deactivates three assigned objects, all in Awake.
 */
using UnityEngine;

public class Quality : MonoBehaviour
{
    public GameObject mainCam;
    public GameObject itsManager;
    public GameObject itsSpawner;
    public GameObject populationManager;

    private void Awake()
    {
        if (SystemInfo.systemMemorySize < 1600)
        {
            mainCam.GetComponent<ManualCameraClipping>().defaultClipDistance = 100;
            mainCam.GetComponent<Camera>().farClipPlane = 100;
            itsManager.SetActive(false);
            itsSpawner.SetActive(false);
            populationManager.SetActive(false);
        }
    }
}
