/*
 * Opens the door from References when the player enters this trigger and closes it when they
 * leave, each after half a second. The remote's collider is on only while the player is inside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TergetGet : MonoBehaviour
{
    public GameObject Remote;
    private Animator MyAnimator;
    // Start is called before the first frame update
    void Start()
    {
        // The animator is taken from the shared References door, so References must be ready when
        // Start runs.
        MyAnimator = SingletonForScripts<References>.Instance.DoorToOpen.GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            StartCoroutine(SetAnimation("Open"));
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.CUPBOARDCLOSE);
            Remote.GetComponent<BoxCollider>().enabled = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            StartCoroutine(SetAnimation("Close"));
            Remote.GetComponent<BoxCollider>().enabled = false;
        }
    }
    IEnumerator SetAnimation(string Name)
    {
        yield return new WaitForSeconds(0.5f);
        // Open and Close are set by name, so the door's animator needs triggers with exactly these
        // names.
        MyAnimator.SetTrigger(Name);
    }
}
