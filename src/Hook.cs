/*
 * Trigger on the fishing hook: the first object whose name contains "Fish" sends the hook back to
 * the rod by writing FishingController's fields, and its FishMover captures it onto the hook.
 */
using UnityEngine;

public class Hook : MonoBehaviour {

    public FishingController fc;
    public bool hookOnce = true;
	void Start () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Contains("Fish") && hookOnce)
        {
            // Stops a second fish from being caught on the same cast; FishingController.ResetInput
            // sets it again.
            hookOnce = false;
            fc.hookTargetPosition = fc.hookStartPoint.position;
            fc.hookEndPoint.GetChild(0).GetComponent<SpriteRenderer>().flipY = false;
            fc.hookEndPoint.LookAt(fc.hookStartPoint);
            fc.hookEndPoint.GetComponent<SphereCollider>().enabled = false; 
            other.GetComponent<FishMover>().CaptureFish(fc.hookEndPoint);
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
        }
    }
}
