/*
 * Sets an engine AudioSource's pitch from vehicle speed and mutes it when the mission is complete,
 * sound is off, the game is paused or the speed is at or below minSpeed. Speed comes from the RCC
 * controller when isRcc is set, otherwise from the rigidbody's velocity magnitude. RCC cars also
 * spawn hitEffect when they collide.
 */
using UnityEngine;

public class RcSound : MonoBehaviour
{
    public float minSpeed;
    public float maxSpeed;
    public float minPitch;
    public float maxPitch;
    public bool isRcc;
    Rigidbody rb;
    RCC_CarControllerV3 rcc;

    AudioSource myAudio;

    private float currentSpeed;
    public GameObject hitEffect;

    QuestSystem qs;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        myAudio = GetComponent<AudioSource>();
        qs = FindObjectOfType<QuestSystem>();
        if (isRcc)
        {
            rcc = GetComponent<RCC_CarControllerV3>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (qs.isMissionCompleted)
        {
            myAudio.mute = true;
            return;
        }

        if (!UserPrefs.isSound || SingeltonBase<GameManager>.Instance.isGamePaused)
        {
            myAudio.mute = true;
            return;
        }
        else
        {

            if (isRcc)
            {
                currentSpeed = rcc.speed;
            }
            else
            {
                currentSpeed = rb.velocity.magnitude;
            }

            if (currentSpeed > minSpeed)

            {
                // Linear map without clamping. With minSpeed 0, maxSpeed 20, minPitch 0.5,
                // maxPitch 1.5 and speed 10, pitch is 1.0, and faster speeds push it past
                // maxPitch.
                myAudio.pitch = minPitch + (currentSpeed - minSpeed) * (maxPitch - minPitch) / (maxSpeed - minSpeed);
                myAudio.mute = false;

            }
            else
            {
                myAudio.mute = true;
            }
        }


    }
    private void OnCollisionEnter(Collision collision)
    {
        if (isRcc)
        {
            // The effect appears at the first contact point only.
            Instantiate(hitEffect, collision.contacts[0].point, Quaternion.identity);
        }
    }
}
