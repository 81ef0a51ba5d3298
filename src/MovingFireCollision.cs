/*
 * Gives a moving fire 50 hit points, which drop by one for each particle collision while
 * Level10Manager reports the fire moving. The remaining points are shown on the insectsLeft bar.
 * At zero, the fire's movement and particles stop, the level ends if the manager is already
 * stopped, and this object is destroyed.
 */
using UnityEngine;

public class MovingFireCollision : MonoBehaviour
{
    public Level10Manager fire;
    public ParticleSystem fireParticle;
    int Hit = 50;

    private void OnParticleCollision(GameObject other)
    {
        if (FindObjectOfType<Level10Manager>().fireMoving)
        {
            Hit--;
            // Float division keeps the bar fractional: 40 hits left gives 0.8.
            fire.insectsLeft.fillAmount = Hit / 50.0f;
            if (Hit <= 0)
            {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                if (fire.stopped)
                {
                    End();
                }
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                FindObjectOfType<Level10Manager>().fireMoving = false;
                fireParticle.Stop();
                Destroy(gameObject);
            }
        }
    }

    void End()
    {
        FindObjectOfType<IxnofenController>().EndLevel();
    }
}
