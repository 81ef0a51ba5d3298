using UnityEngine;

/// <summary>
/// Holds scene references only; no behaviour runs here.
/// </summary>
public class Picnic : MonoBehaviour
{
    public GameObject CarTarget;
    public GameObject Traget;
    public GameObject kidBoy;
    public GameObject pet;
    public GameObject Girl;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
