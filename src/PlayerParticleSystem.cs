/*
 * Turns effect objects on or off by a string key; only "levelcomplete" is handled and other keys
 * do nothing.
 */
using UnityEngine;

public class PlayerParticleSystem : MonoBehaviour
{
    public GameObject LevelComplete;
    public void ShowHide(string type,bool value)
    {
        switch(type)
        {
            case "levelcomplete":
            LevelComplete.SetActive(value);
            break;
            default:
            break;
        }
    }
}
