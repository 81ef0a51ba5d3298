using UnityEngine;

public class CheckCakePlate : MonoBehaviour
{
    public GameObject Glow;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("CheckGlow");
        // Glow starts hidden each time this object starts.
        Glow.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
