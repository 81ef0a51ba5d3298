/*
 * On the player's first entry, starts a pet show scene: hides the minimap, gameplay UI and level
 * target, points the follow camera closely at DogCamNew, places and idles the player here with
 * David one unit ahead on z, and halts the dog's walk script and agent at DogPos. Three seconds
 * later DogPlay sets the run animation and sends the agent to DogEnd.
 */
using UnityEngine;
using UnityEngine.AI;

public class PetShowTask : MonoBehaviour
{
    public GameObject Dog;
    public Transform DogPos,DogEnd;
    public Transform ring1;
    public GameObject David;
    public bool reached;
    public Transform DogCamNew;
    void OnTriggerEnter(Collider other)
    {
        // reached makes the scene start once even if the player re-enters.
        if (other.tag == "Player" && !reached)
        {
            reached = true;
            SingletonForScripts<References>.Instance.ShoHideMiniMap(false);
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
            FindObjectOfType<LevelTargets>().DisableTarget();
            Camera.main.GetComponent<SmoothFollow>().target = DogCamNew;
            Camera.main.GetComponent<SmoothFollow>().height = 0;
            Camera.main.GetComponent<SmoothFollow>().distance = 1;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").CopyTransform(transform);
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
            David.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);
            David.transform.localEulerAngles = transform.localEulerAngles;
            Dog.GetComponent<DogWalk>().enabled = false;
            Dog.GetComponent<NavMeshAgent>().isStopped = true;
            Dog.GetComponent<Animator>().SetBool("dogRun", false);
            Dog.GetComponent<Animator>().SetBool("dogWalk", false);
            Dog.transform.localPosition = DogPos.localPosition;
            Dog.transform.localRotation = DogPos.localRotation;
            // Setting forward after the rotation copy replaces DogPos's rotation with ring1's up
            // axis.
            Dog.transform.forward = ring1.up;
            Invoke("DogPlay", 3);
        }
    }

    void DogPlay()
    {
        Dog.GetComponent<Animator>().SetBool("dogRun", true);
        Dog.GetComponent<Animator>().SetBool("dogWalk", false);
   
        Dog.GetComponent<NavMeshAgent>().isStopped = false;
        // The agent is restarted at a fixed speed of 2.5 before its destination is set.
        Dog.GetComponent<NavMeshAgent>().speed = 2.5f;
        Dog.GetComponent<NavMeshAgent>().SetDestination(DogEnd.position);
    }
}
