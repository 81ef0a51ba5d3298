/*
 * Drives a neighbour who carries each entry of boxes to the matching DropPos, then walks to
 * finalPos. Update alternates between seeking a box and seeking its drop point, firing the Pick or
 * Drop trigger on arrival and pausing through isPickingDropping. PickInHand handles both halves:
 * attaching the box with hand IK, or releasing it and advancing currentBox. It then schedules
 * startWalk three seconds later, which resumes movement and clears the pause. After the last box,
 * finalWalk heads to finalPos, where the neighbour snaps into place, notifies
 * Level13_NeighborShift if present, and disables this component.
 */
using UnityEngine;
using UnityEngine.AI;

public class NeighborController_Level13 : MonoBehaviour
{
    public GameObject[] boxes;
    public Transform[] DropPos;
    public Transform finalPos;
    public Transform boxHoldPos;
    /// <summary>
    /// Set once the last box is dropped; it switches Update from the pick/drop cycle to the
    /// approach to finalPos.
    /// </summary>
    bool boxesDropped;

    /// <summary>
    /// Index into both boxes and DropPos, so DropPos needs at least as many entries as boxes.
    /// </summary>
    int currentBox;

    Animator anim;
    NavMeshAgent agent;
    CharacterIK ikCharacter;
    /// <summary>
    /// picked is true while a box is carried; isPickingDropping blocks the proximity checks from
    /// the moment a Pick or Drop trigger fires until startWalk clears it.
    /// </summary>
    bool picked, isPickingDropping;
    // Start is called before the first frame update
    void Start()
    {
        currentBox = 0;
        picked = false;

        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        ikCharacter = GetComponent<CharacterIK>();
        boxesDropped = false;
        ikCharacter.LevelNo = 3;
        // Start requires at least one box, because it reads boxes[0].
        agent.SetDestination(boxes[currentBox].transform.position);
        anim.SetBool("Walk", true);
        if (FindObjectOfType<Level7_Story>())
        {
            anim.SetBool("Run", true);
        }
    }
    // Update is called once per frame
    void Update()
    {

        if (!boxesDropped && !isPickingDropping)
        {
            if (picked)
            {
                // The drop point counts as reached within 1 unit, a box within 0.8 units; either
                // one fires its trigger only once, because isPickingDropping is set right after.
                if (Vector3.Distance(transform.position, DropPos[currentBox].position) < 1)
                {
                    agent.Stop();
                    anim.SetBool("Walk", false);
                    if (FindObjectOfType<Level7_Story>())
                    {
                        anim.SetBool("Run", false);
                    }
                    anim.SetTrigger("Drop");
                    isPickingDropping = true;
                }
            }
            else
            {
                if (Vector3.Distance(transform.position, boxes[currentBox].transform.position) < 0.8f)
                {
                    agent.Stop();
                    anim.SetBool("Walk", false);
                    if (FindObjectOfType<Level7_Story>())
                    {
                        anim.SetBool("Run", false);
                    }
                    anim.SetTrigger("Pick");
                    isPickingDropping = true;
                }
            }
        }
        else
        if (boxesDropped)
        {
            // Arrival at finalPos is tighter, at 0.2 units, and the transform is then copied
            // exactly so the final pose does not depend on where the agent stopped.
            if (Vector3.Distance(transform.position, finalPos.position) < 0.2f)
            {
                transform.CopyTransform(finalPos);
                agent.Stop();
                anim.SetBool("Walk", false);
                if (FindObjectOfType<Level7_Story>())
                {
                    anim.SetBool("Run", false);
                }
                if (FindObjectOfType<Level13_NeighborShift>())
                {
                    FindObjectOfType<Level13_NeighborShift>().NeighborDropped();
                }
                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// Toggles on picked: the first call of each pair attaches boxes[currentBox], the second drops
    /// it at the matching DropPos.
    /// </summary>
    void PickInHand()
    {
        if (!picked)
        {
            boxes[currentBox].transform.SetParent(boxHoldPos);
            boxes[currentBox].transform.localPosition = Vector3.zero;
            boxes[currentBox].transform.localRotation = Quaternion.identity;
            if (boxes[currentBox].name.Contains("GarbageBag"))
            {
                boxes[currentBox].transform.localPosition = new Vector3(0.02f, -0.081f, 0.024f);
                boxes[currentBox].transform.localEulerAngles = new Vector3(287, 341, 113.8f);
            }
            // Each box needs children named LHand and RHand, used as IK targets for the hands.
            ikCharacter.Hand_Target_L = boxes[currentBox].transform.Find("LHand").transform;
            ikCharacter.Hand_Target_R = boxes[currentBox].transform.Find("RHand").transform;
            ikCharacter.weight = 0.8f;
            ikCharacter.isActiveIK = true;
            picked = true;
            Invoke("startWalk", 3f);
        }
        else
        {
            picked = false;
            ikCharacter.weight = 0;
            ikCharacter.isActiveIK = false;
            boxes[currentBox].transform.SetParent(null);
            boxes[currentBox].transform.CopyTransform(DropPos[currentBox]);
            // With two boxes: dropping box 0 makes currentBox 1 and walks to box 1; dropping box 1
            // makes currentBox 2, which equals the length, so the final walk follows.
            currentBox++;
            if (currentBox == boxes.Length)
            {
                boxesDropped = true;
                Invoke("finalWalk", 3f);
            }
            else
            {
                Invoke("startWalk", 3f);
            }
        }
    }

    void finalWalk()
    {
        agent.Resume();
        agent.SetDestination(finalPos.position);
        anim.SetBool("Walk", true);
        if (FindObjectOfType<Level7_Story>())
        {
            anim.SetBool("Run", true);
        }
    }

    void startWalk()
    {
        if (currentBox < boxes.Length)
        {
            // If the box is gone or the agent is missing or disabled, nothing changes and
            // isPickingDropping stays set, so Update keeps waiting.
            if (boxes[currentBox] && agent && agent.enabled){
                if (!picked)
                {
                    agent.SetDestination(boxes[currentBox].transform.position);
                }
                else
                {
                    agent.SetDestination(DropPos[currentBox].position);
                }
                agent.Resume();
                anim.SetBool("Walk", true);
                if (FindObjectOfType<Level7_Story>())
                {
                    anim.SetBool("Run", true);
                }
                isPickingDropping = false;
            }

        }
    }
}
