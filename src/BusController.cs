/*
 * Drives a bus in two legs, start to mid and then mid to end, easing progress through an
 * AnimationCurve and spinning the tyres as it moves. When the first leg ends, the bus stops,
 * sounds the horn, opens every DoorOpener and raises the static atStopPoint event. It then clears
 * enableMove, so the second leg runs only after another script sets it true again. The second leg
 * closes the doors on its first frame and stops at the end point. The engine loop starts once at
 * departure, and ChangeSound restarts it 3.5 s after the horn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BusController : MonoBehaviour {

    public float speed;
    public AnimationCurve curve;
    public Transform StartPosition,MidPositionPosition,EndPosition;
    /// <summary>
    /// Progress along the current leg, advanced by deltaTime × speed; a leg ends when it reaches 1.
    /// </summary>
    float time;
   
    /// <summary>
    /// 0 while on the start→mid leg, 1 on the mid→end leg; it is never set back to 0 here.
    /// </summary>
    int Target;
    public DoorOpener[] doorOpener;
    public Transform[] tyres;
    public float tyreSpeed = 1f;
    /// <summary>
    /// Keeps the engine sound from being restarted on every frame of the first leg.
    /// </summary>
    bool once;
    public bool enableMove = true;

    /// <summary>
    /// Static, so subscribers hear whichever bus reaches its stop; it is raised when the first leg
    /// finishes.
    /// </summary>
    public static event AtStopPoint atStopPoint;
    public delegate void AtStopPoint();

    // Use this for initialization
    void Start () {
        // Replaces any array set in the inspector with the DoorOpener components on this same
        // GameObject.
        doorOpener =GetComponents<DoorOpener>();
    }

    // Update is called once per frame
    void Update() {

        if (enableMove)
        {

            if (Target == 0)
            {
                if (!once)
                {
                    once = true;

                    SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSENGINESOUND);
                }

                // The curve remaps linear time to an eased fraction of the distance from start to
                // mid.
                Vector3 positions = Vector3.Lerp(StartPosition.position, MidPositionPosition.position, curve.Evaluate(time));
                transform.position = positions;
                RotateTyre(positions.magnitude * tyreSpeed);
                time += Time.deltaTime * speed;

                if (time >= 1)
                {
                    SingeltonBase<SoundManager>.Instance.StopSoundLoop();
                    SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSHORNSOUND);
                    // Invoke finds ChangeSound by its name and calls it 3.5 s later, after the
                    // horn has played.
                    Invoke("ChangeSound", 3.5f);
                    enableMove = false;
                    Target = 1;
                    // Resetting time makes the second leg start at 0, and that zero is what
                    // triggers the door closing there.
                    time = 0;
                    for (int i = 0; i < doorOpener.Length; i++)
                    {
                        doorOpener[i].Open();
                    }

                    {
                        // The event is null when nothing has subscribed, and invoking it then
                        // would throw.
                        if (atStopPoint != null)
                        {
                            atStopPoint();


                        }
                    }
                }
            }
            else
            {
                // time is 0 only before the first advance of the second leg, so the doors close
                // once.
                if (time == 0)
                {
                    for (int i = 0; i < doorOpener.Length; i++)
                    {
                        doorOpener[i].Close();
                    }
                }



                Vector3 positions = Vector3.Lerp(MidPositionPosition.position, EndPosition.position, curve.Evaluate(time));
                transform.position = positions;
                RotateTyre(positions.magnitude * tyreSpeed);

                time += Time.deltaTime * speed;
                // time is not reset here, so the bus stays at the end point once movement is
                // disabled.
                if (time >= 1)
                {
                    enableMove = false;

                }
            }

        }


    }

    void ChangeSound()
    {
        SingeltonBase<SoundManager>.Instance.StopSoundLoop();
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSENGINESOUND);
    }
    void RotateTyre(float angle)
    {
        for (int i = 0; i < tyres.Length; i++)
        {
            // Multiplying on the left applies the spin about the world X axis on top of the tyre's
            // current rotation.
            tyres[i].transform.rotation = Quaternion.Euler(Vector3.right * angle) * tyres[i].transform.rotation;
            
        }
    }

    /// <summary>
    /// Stops the looping sound so it does not keep playing after the bus is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        SingeltonBase<SoundManager>.Instance.StopSoundLoop();

    }

}
