/*
 * Shows only the top whose index equals UserPrefs.top and hides the rest, then enables the bottom
 * and body meshes; ChangeDress reruns this.
 */
using UnityEngine;

public class DressController : MonoBehaviour
{
    [Header("Player Body")]
    public GameObject bodyMesh;

    [Header("Clothes Meshes")]
    public GameObject[] tops;
    public GameObject bottom;

 
    void Start()
    {
        for (int i = 0; i < tops.Length; i++)
        {
            // If UserPrefs.top is out of range, for example 5 with three tops, every top is
            // hidden.
            if(i!=UserPrefs.top)
            {
                tops[i].SetActive(false);
            }
            else
            {
                tops[i].SetActive(true);
            }
        }
        bottom.SetActive(true);
        bodyMesh.SetActive(true);
    }

    public void ChangeDress()
    {
        Start();
    }
}
