/*
 * Hides MomObject while the player sits in a car and shows it again on exit, first moving it to
 * targetExitPosition when its MomFollow has following enabled.
 */
using UnityEngine;

public class TennisGameStart : MonoBehaviour
{

    [HideInInspector]
    public Vector3 targetExitPosition;
    public GameObject MomObject;
    public void OnEndSit()
    {
        MomObject.SetActive(false); 
    }

    public void OnEndExit()
    {
        if (MomObject && MomObject.GetComponent<MomFollow>() && MomObject.GetComponent<MomFollow>().isEnableFollow)
        {
            MomObject.transform.position = targetExitPosition;
        }
        MomObject.SetActive(true);
    }
}
