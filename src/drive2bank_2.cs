/*
 * Sets up a driving sequence. Awake hides the dad car and gameplay UI, untags BonusCar, resets and
 * locks the player, and points the follow camera at the car target. Five seconds later, enable_car
 * tags player_car and swaps in the car UI. Start optionally moves both minimap trackers to
 * miniMapTarget, clears traffic cars and stops level targets from enabling.
 */
using UnityEngine;

public class drive2bank_2 : MonoBehaviour
{
    public bool changeMapTarget;
    public Transform miniMapTarget;
    public Transform cam_follow_car;
    private void Awake()
    {
        if (GameObject.Find("DadCar"))
            GameObject.Find("DadCar").SetActive(false);

        if(GameObject.Find("BonusCar"))
            GameObject.Find("BonusCar").tag = "Untagged"; 
        if(GameObject.Find("GamePlayUI"))
            GameObject.Find("GamePlayUI").SetActive(false);
        // Zero local position puts the player at its parent's origin.
        GameObject.FindGameObjectWithTag("Player").transform.localPosition = Vector3.zero;

        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        FindObjectOfType<SmoothFollow>().target=cam_follow_car;

  
        // Invoke calls the method by name, so the string must keep matching enable_car.
        Invoke("enable_car", 5f);
    }
    private void Start()
    {
        if (changeMapTarget)
        {
            MapCanvasController.Instance.playerTransform = miniMapTarget;
            PauseMapCanvas.Player = miniMapTarget;
        }
        ITSCarSpawnerController.Instance.RemoveAllCars(1);
        FindObjectOfType<LevelTargets>().dontEnableTarget = true;
    }

    void enable_car()
    {
        GameObject.Find("player_car").tag = "TrafficPlayer";
        SingletonForScripts<References>.Instance.ExitFromCarButton.SetActive(false);
        SingletonForScripts<References>.Instance.CarUI.SetActive(true);
    }
}
