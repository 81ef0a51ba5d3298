/*
 * Completes the quest task when something first enters this trigger while the
 * follow_Husband_surprise object's move flag is set. oncetrig makes this a one-shot check, so an
 * entry with move false blocks any later completion.
 */
using UnityEngine;

public class levelend : MonoBehaviour
{
    public bool oncetrig;
    public Transform table;
    GameObject wife_instance;
    private void Start()
    {
     
    }
    private void Update()
    {
        if (oncetrig)
        {
            if (Vector3.Distance(table.position, wife_instance.transform.position) <= 0.3f)
            {
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (!oncetrig)
        {
            oncetrig = true;
            wife_instance = FindObjectOfType<follow_Husband_surprise>().gameObject;
            if (FindObjectOfType<follow_Husband_surprise>().move)
            {
                FindObjectOfType<QuestSystem>().TaskComplete(true);
            }
       
        }
    }
}
