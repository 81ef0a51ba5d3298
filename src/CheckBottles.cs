using UnityEngine;

public class CheckBottles : MonoBehaviour
{
    bool Check = false;
    public GameObject Cake;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Check latches so the cake glow is turned on once, the first frame this item is picked.
        if((!Check) && (gameObject.GetComponent<PickableItemStats>().isPicked))
        {
            Cake.transform.Find("glow").gameObject.SetActive(true);
            Check = true;
        }
    }
}
