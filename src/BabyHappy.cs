using UnityEngine;

public class BabyHappy : MonoBehaviour
{
    bool check;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // check makes the looped sound start once, on the first frame the item reports it is
        // picked.
        if (!check && gameObject.GetComponent<PickableItemStats>().isPicked)
        {
            SingeltonBase<SoundManager>.Instance.PlayLoopedSound(GameManager.SoundState.BOYHAPPY);
            check = true;
        }
    }
}
