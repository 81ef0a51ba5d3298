/*
 * A drag-and-drop puzzle where the player places five planets on their matching target slots.
 * PlanetSelected picks a planet and its target from a name and starts dragging, and Update then
 * moves that planet with the mouse each frame. PlanetDeselected stops the drag and measures the
 * distance to the target. A close drop enables the target's Image, destroys the planet and counts
 * it, and the fifth match schedules EndTask. A miss makes FixedUpdate shake the planet until
 * ResetPosition restores it, and PlanetDeselected needs a prior successful PlanetSelected, since
 * it reads selectedPlanet and targetPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class SolarSystem : MonoBehaviour
{
    [Header("Target")]
    public GameObject venusTarget;
    public GameObject marsTarget;
    public GameObject jupiterTarget;
    public GameObject saturnTarget;
    public GameObject neptuneTarget;

    bool isPointerDown;

    [Header("Planets")]
    public GameObject venus;
    public GameObject mars;
    public GameObject jupiter;
    public GameObject saturn;
    public GameObject neptune;
    private GameObject selectedPlanet;
    private GameObject targetPosition;
    private Vector3 originalPosition;
    bool wrongPosition;
    /// <summary>
    /// The sign flips every physics step, so the planet moves +6 then -6 along x, which nets zero
    /// over each pair of steps.
    /// </summary>
    int mul = -6;

    int count;
    public GameObject HandIndication;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isPointerDown)
        {
            // Mouse pixel coordinates become the position directly, so this only lines up when the
            // planet's position is measured in screen pixels.
            selectedPlanet.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        }
    }

    private void FixedUpdate()
    {
        if (wrongPosition)
        {
            mul *= -1;
            selectedPlanet.transform.Translate(mul * Vector3.right);
        }
    }

    public void PlanetSelected(string name)
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CLICK);
        Debug.Log("Planet Selected!");
        // A name that matches no case leaves the previous selection and drag state unchanged.
        switch (name)
        {
            case "Venus":
                selectedPlanet = venus;
                targetPosition = venusTarget;
                // Saved at pick-up so that a missed drop can return the planet here.
                originalPosition = selectedPlanet.transform.position;
                isPointerDown = true;
                break;
            case "Mars":
                selectedPlanet = mars;
                targetPosition = marsTarget;
                originalPosition = selectedPlanet.transform.position;
                isPointerDown = true;
                break;
            case "Jupiter":
                selectedPlanet = jupiter;
                targetPosition = jupiterTarget;
                originalPosition = selectedPlanet.transform.position;
                isPointerDown = true;
                break;
            case "Saturn":
                selectedPlanet = saturn;
                targetPosition = saturnTarget;
                originalPosition = selectedPlanet.transform.position;
                isPointerDown = true;
                break;
            case "Naptune":
                selectedPlanet = neptune;
                targetPosition = neptuneTarget;
                originalPosition = selectedPlanet.transform.position;
                isPointerDown = true;
                break;
        }
    }

    public void PlanetDeselected()
    {
        Debug.Log("Planet Deselected!");
        isPointerDown = false;

        // The z axis is ignored, so a planet at (300,200) and a target at (330,240) are exactly 50
        // apart, which is not below 50 and counts as a miss.
        if (Vector2.Distance(selectedPlanet.transform.position, targetPosition.transform.position) < 50)
        {
            targetPosition.GetComponent<Image>().enabled = true;
            Destroy(selectedPlanet);
            if (HandIndication.activeInHierarchy)
            {
                HandIndication.SetActive(false);
            }
            // Each match destroys its planet, so no planet can be counted twice.
            count++;
            if(count == 5)
            {
                Invoke(nameof(EndTask), 1.5f);
            }
        }
        else
        {
            wrongPosition = true;
            // The shake runs for 0.4 seconds before the planet snaps back.
            Invoke(nameof(ResetPosition), 0.4f);
        }

    }

    void ResetPosition()
    {
        wrongPosition = false;
        selectedPlanet.transform.position = originalPosition;
    }

    void EndTask()
    {
        FindObjectOfType<SolarSystemTask>().EndGame();
        SingeltonBase<SoundManager>.Instance.StopSoundLoop();
        // Destroying this object ends all further drag handling.
        Destroy(gameObject);
    }
}
