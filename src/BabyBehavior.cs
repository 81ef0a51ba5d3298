using UnityEngine;


/// <summary>
/// Handles baby behavior in level.
/// </summary>
public class BabyBehavior : MonoBehaviour
{
    public GameObject endTask;

    // Use this for initialization
    void Start()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BABYCRYINGSOUND);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Start baby behavior.
    /// </summary>
    public void StartBehavior()
    {
        // Change object tag to pickup.
        gameObject.tag = "PickupItem";
        // This script disables itself so StartBehavior runs its setup once and DropTask takes
        // over.
        gameObject.GetComponent<BabyBehavior>().enabled = false;
        // Enable Drop Task script.
        gameObject.GetComponent<DropTask>().enabled = true;
        // Enable end task trigger.
        endTask.GetComponent<BoxCollider>().enabled = true;
        Invoke("ShowPickUp", 1f);
    }

    // Show PickUp button.
    void ShowPickUp()
    {
        // Delayed by a second so the pickup target and button are set after the state change
        // above.
        FindObjectOfType<InteractionManager>().ToPickUp = gameObject;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, true);
    }

}
