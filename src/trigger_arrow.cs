/*
 * Opens a door scripted for the player. OpenDoor places the player at pos and stops their motion,
 * then puts the right hand on handle with IK. Half a second later the door opens, 0.4 seconds
 * after that the IK is released, and 2.5 seconds after the door opens the scene lights up and the
 * electricity prefab is loaded. A player entering the trigger hides the arrow.
 */
using UnityEngine;

public class trigger_arrow : MonoBehaviour
{
    public GameObject arrow;
    public Transform handle;
    public Transform pos;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void OpenDoor()
    {
        // Position and local rotation are copied from pos, and "motion" is set to 0 so the player
        // stands still at the door.
        GameObject.FindWithTag("Player").transform.position = pos.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = pos.localEulerAngles;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);

        CharacterIK characterIK = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterIK>();
        
        // Clearing the left target leaves only the right hand reaching for the handle. Weight
        // starts at 0.
        characterIK.Hand_Target_L = null;
        characterIK.Hand_Target_R = handle;
        characterIK.weight = 0;
        characterIK.LevelNo = 3;
        characterIK.isActiveIK = true;
        // From OpenDoor, the door opens at 0.5 s, the IK is released at 0.9 s and the power supply
        // appears at 3.0 s.
        Invoke("DoorOpen", 0.5f);
    }

    void DoorOpen()
    {
        GetComponent<DoorOpener>().Open();
        Invoke("Reset", 0.4f);
        Invoke("show_powerSupply", 2.5f);
    }

    void Reset()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterIK>().isActiveIK = false;
    }

    void show_powerSupply()
    {
        FindObjectOfType<restoring_electricity>().light_up_scene();
        // Loads the prefab from a Resources folder path and spawns a new copy each time this runs.
        Instantiate(Resources.Load("Games/NewElectricity"));
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only hides the arrow if it is still active, so repeated entries do nothing.
        if (other.tag == "Player" && arrow.activeInHierarchy)
        {
            arrow.SetActive(false);
        }
    }
}
