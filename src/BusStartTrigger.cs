using UnityEngine;


/// <summary>
/// When player touches collider, bus will move with speed.
/// </summary>
public class BusStartTrigger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider collider)
    {
        //If collider is player then activate bus.
        if (collider.gameObject.tag == "Player")
        {
            FindObjectOfType<SchoolBusMove>().BusMove = true;
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSENGINESOUND);
        }
        //Girl will walk towards level end trigger.
        else if (collider.gameObject.name.Contains("Girl"))
        {
            collider.gameObject.GetComponent<NPCFollow>().BusCheck = true;
            // LevelEndTrigger is looked up by name, so a scene object with that exact name must
            // exist.
            collider.gameObject.GetComponent<NPCFollow>().npcAgent.SetDestination(GameObject.Find("LevelEndTrigger").transform.position);
        }
    }
}
