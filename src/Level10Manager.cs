/*
 * Runs a level in which a fire travels on a NavMesh toward target while the player sprays it, and
 * a shared fill bar shows the hits left. Each particle that hits this object removes one of 150
 * hits, and the fill falls to match. If the moving fire reaches target, the level is lost two
 * seconds later. If the hits run out after the fire has stopped moving, End finishes the level
 * through the ixnofen controller.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.AI;

public class Level10Manager : MonoBehaviour
{
    public ParticleSystem fire;
    public GameObject fire2;
    public bool stopped;
    public NavMeshAgent MovingFire;
    public Transform target;
    public BoxCollider SprayPoint;
    bool once;
    public IxnofenController ixnofen;

    int Hit = 150;
    public Image insectsLeft;
    public bool fireMoving;
    public Transform finalCam;
    public Transform finalCamPos;
    public GameObject glowFire;

    void Start()
    {
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        SingletonForScripts<References>.Instance.emptyBar.SetActive(true);
        SingletonForScripts<References>.Instance.insects.SetActive(true);
        SingletonForScripts<References>.Instance.insectsFill.SetActive(true);
        SingletonForScripts<References>.Instance.insectsFill.SetActive(false);
        SingletonForScripts<References>.Instance.insects.SetActive(false);

        SingletonForScripts<References>.Instance.fire.SetActive(true);
        SingletonForScripts<References>.Instance.fireFill.SetActive(true);
        SingletonForScripts<References>.Instance.emptyBar.SetActive(true);
        // The field named insectsLeft takes the fire fill image, so every later fill change goes
        // to that bar.
        insectsLeft = SingletonForScripts<References>.Instance.fireFill.GetComponent<Image>();
        insectsLeft.fillAmount = 1;
        stopped = false;
        MovingFire.SetDestination(target.position);
        fireMoving = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (fireMoving)
        {
            // Reaching within 1 unit of the target lights the second fire and counts as a loss two
            // seconds later; the main fire's spray point stays shut.
            if (Vector3.Distance(MovingFire.transform.position, target.position) < 1)
            {
                fireMoving = false;
                once = true;
                fire2.SetActive(true);
                Invoke("EndLost", 2f);
            }
        }
        else if(!fireMoving && !once)
        {
            // Reached only if fireMoving is cleared from outside before the fire arrives; once
            // keeps it to a single run that opens the spray point, refills the bar and advances
            // the objective.
            once = true;
            SprayPoint.enabled = true;
            insectsLeft.fillAmount = 1;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
    }

    private void OnParticleCollision(GameObject other)
    {
        if (!stopped)
        {
            Hit--;
            // Dividing by 150.0 makes this floating-point division, so 75 hits left gives a fill
            // of 0.5.
            insectsLeft.fillAmount = (float)(Hit / 150.0);
            if (Hit <= 0)
            {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                fire.Stop();
                stopped = true;
                // If the hits run out while the fire is still moving, the fire stops but the level
                // does not end here.
                if (!fireMoving)
                {
                    Invoke("End", 2f);
                }
            }
        }
    }

    void End()
    {
        ixnofen.EndLevel();
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }

    void EndLost()
    {
        // The final camera is placed at a fixed pose for the loss.
        finalCam.position = finalCamPos.position;
        finalCam.rotation = finalCamPos.rotation;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }
}
