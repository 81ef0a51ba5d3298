/*
 * Each time the object is enabled, activates one randomly chosen animal from a non-empty Animals
 * array.
 */
using UnityEngine;

public class FeedRandomAnimal : MonoBehaviour
{
    public GameObject[] Animals;

    void OnEnable()
    {
        Animals[Random.Range(0, Animals.Length)].SetActive(true);
    }
}
