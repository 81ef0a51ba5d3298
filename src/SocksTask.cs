using UnityEngine;

public class SocksTask : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only fires "pickBottle" on this object's own Animator.
    /// </summary>
    void GetSocks()
    {
        gameObject.GetComponent<Animator>().SetTrigger("pickBottle");
    }

    void PickInHand()
    {
        
    }
}
