using UnityEngine;

/// <summary>
/// Neighbour errands: the items (Bulb, Food, Drinks) are fetched for the neighbours, and an item
/// handed over goes back to its place so it can be fetched again for another neighbour.
/// </summary>
public class Level8Manager : MonoBehaviour
{
    public PickableItemStats[] items;

    /// <summary>
    /// Called by NeighbourTasks after an item is handed to a neighbour. Every item still held is
    /// put back on the ground the way a drop does (HandPosition.PickInHand), and the player's
    /// hands count as empty again.
    /// </summary>
    public void resetItemPosition()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] && items[i].isPicked)
            {
                items[i].transform.parent = null;
                items[i].transform.position = items[i].groundPosition;
                items[i].transform.localRotation = items[i].groundRotation;
                items[i].isPicked = false;
                // The pick hid the first child and turned off the box colliders; both come back
                // so the item can be seen and picked again.
                if (items[i].transform.childCount > 0)
                {
                    items[i].transform.GetChild(0).gameObject.SetActive(true);
                }
                BoxCollider[] boxColliders = items[i].GetComponents<BoxCollider>();
                foreach (BoxCollider boxCollider in boxColliders)
                {
                    boxCollider.enabled = true;
                }
            }
        }
        FindObjectOfType<InteractionManager>().ToPickUp = null;
    }
}
