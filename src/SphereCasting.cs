/*
 * On the player, FindBaby plays a Jiggle animation and looks for a collider tagged FindBaby within
 * six units. On a match it silences the baby sound, calls BaByPosition.ActivityEnd and returns
 * true. Otherwise it returns false.
 */
using UnityEngine;

public class SphereCasting : MonoBehaviour
{
    private CharacterController charCtrl;
    public GameObject HandGuester;
    private Animator anime;
    public GameObject Rattle;
    RaycastHit hit;
    void Start()
    {
        charCtrl = GetComponent<CharacterController>();
        Debug.Log("Level: "+ Constants.selectedLevel);
        // On levels 14 and 3 the hand gesture object is hidden when the scene starts.
        if (Constants.selectedLevel == 14 || Constants.selectedLevel == 3)
        {
            HandGuester.SetActive(false);
        }
        anime = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public bool FindBaby()
    {
        Vector3 center = transform.position + charCtrl.center;
        float distToObstacale = 0;
        bool Find=false;
        anime.SetTrigger("Jiggle");
        
        // The sphere is centred on transform.position and has a radius of 6 units.
        Collider[] DetectedObj = Physics.OverlapSphere(transform.position, 6);

        for (int i = 0; i < DetectedObj.Length; i++)
        {
            if (DetectedObj[i].transform.tag == "FindBaby")
            {
                SingletonForScripts<References>.Instance.SoundForBaby.SetActive(false);
                Debug.Log("Found");
                FindObjectOfType<BaByPosition>().ActivityEnd();
                Find = true;
               
                // The early return means only the first tagged collider counts, so ActivityEnd
                // runs at most once per call.
                return Find;
            }
        }
        return Find;
    }
}
