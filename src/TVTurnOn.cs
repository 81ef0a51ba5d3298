using UnityEngine;

/// <summary>
/// A TV that is playing when the task starts; Use on it (SwitchOff) turns it off, which completes
/// the task.
/// </summary>
public class TVTurnOn : MonoBehaviour
{
    public GameObject screen;

    bool switchedOff;

    void Start()
    {
        if (screen)
        {
            screen.SetActive(true);
        }
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.TVPLAYING);
    }

    public void SwitchOff()
    {
        if (switchedOff)
        {
            return;
        }
        switchedOff = true;
        SingeltonBase<SoundManager>.Instance.StopSoundLoop();
        if (screen)
        {
            screen.SetActive(false);
        }
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.TVOFF);
        Collider c = GetComponent<Collider>();
        if (c)
        {
            c.enabled = false;
        }
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        FindObjectOfType<QuestSystem>().TaskComplete();
    }
}
