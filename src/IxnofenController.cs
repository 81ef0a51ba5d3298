/*
 * Holds the spray particle effect for a level and shows the level's progress bar at start: an
 * empty bar plus either the insects or the fire graphic and fill, chosen by isInsectsLevel.
 * SprayIxnofen and StopSpray start and stop the effect, and EndLevel completes the quest task and
 * frees the player.
 */
using UnityEngine;

public class IxnofenController : MonoBehaviour
{
    public ParticleSystem spray;
    public bool isInsectsLevel;
    bool gameend;
    bool spraying;
    void Start()
    {
        SingletonForScripts<References>.Instance.emptyBar.SetActive(true);
        if (isInsectsLevel)
        {
            SingletonForScripts<References>.Instance.insectsFill.SetActive(true);
            SingletonForScripts<References>.Instance.insects.SetActive(true);
        }
        else
        {
            SingletonForScripts<References>.Instance.fire.SetActive(true);
            SingletonForScripts<References>.Instance.fireFill.SetActive(true);
        }
    }

    public void SprayIxnofen()
    {
        // The flag stops repeat calls from restarting the effect.
        if(!spraying)
        {
            spraying = true;
            spray.Play();
        }
    }

    public void StopSpray()
    {
        spraying = false;
        spray.Stop();
    }

    public void EndLevel()
    {
        FindObjectOfType<QuestSystem>().TaskComplete(true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
    }
}
