using UnityEngine;

public class BabyHappyScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Starts the looped happy sound as soon as this object starts.
        SingeltonBase<SoundManager>.Instance.PlayLoopedSound(GameManager.SoundState.BOYHAPPY);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
