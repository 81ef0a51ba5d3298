/*
 * Counts spray particle hits on one target and drives a shared fill bar, with two instances
 * pointing at each other through Insects. At 130 hits the fly effect stops, at 200 the target
 * counts as clean, and once both are clean End finishes the level three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillInsects : MonoBehaviour
{
    public ParticleSystem fly;
    public ParticleSystem cockroch;
    public KillInsects Insects;
    public bool isClean;
    public GameObject glow;
    public IxnofenController ixnofen;
    int Hit;

    Image insectsLeft;

    void Start()
    {
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        // The insects fill is used only on an insects level; otherwise, including when no
        // IxnofenController exists, the fire fill is used.
        if(FindObjectOfType<IxnofenController>() && FindObjectOfType<IxnofenController>().isInsectsLevel)
        {
            insectsLeft = SingletonForScripts<References>.Instance.insectsFill.GetComponent<Image>();
        }
        else
        {
            insectsLeft = SingletonForScripts<References>.Instance.fireFill.GetComponent<Image>();
        }
        isClean = false;
    }

    void OnParticleCollision(GameObject other)
    {
        if (!isClean )
        {
            print("Collided with ixnofen: " + Hit);
            Hit++;
            // The 200d makes the division real, so 100 hits give a fill of 0.5.
            insectsLeft.fillAmount = (float)(Hit / 200d);
            if (Hit == 130)
            {
                fly.Stop();
            }
            if (Hit == 200)
            {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                glow.SetActive(false);
                cockroch.Stop();
                isClean = true;
                if (Insects.isClean)
                {
                    Invoke("End", 3);
                }
                else
                {
                    // While the other target is not yet clean, the bar switches to showing that
                    // target's own progress.
                    insectsLeft.fillAmount = (float)(Insects.Hit / 200d);   
                }
            }
        }
    }

    void End()
    {
        ixnofen.EndLevel();
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }
}
