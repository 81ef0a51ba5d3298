/*
 * Destroys its own GameObject as soon as the player enters its trigger.
 */
using UnityEngine;

public class ObjectDestroyOnTrigger : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider col) {
        if (col.gameObject.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
