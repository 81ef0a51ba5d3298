using UnityEngine;

/// <summary>
/// Silences this object's AudioSource at start when sound is off; later changes to the setting are
/// not picked up.
/// </summary>
public class soundcheck : MonoBehaviour
{



    // Use this for initialization
    void Start()
    {
        if (!UserPrefs.isSound)
        {
            GetComponent<AudioSource>().Stop();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
