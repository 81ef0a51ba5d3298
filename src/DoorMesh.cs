/*
 * Holds a door's open flag, its last opener and collider, and renames its GameObject to Name on
 * Awake.
 */
using UnityEngine;

public class DoorMesh : MonoBehaviour
{
    public string Name;

    [HideInInspector]
    public bool isDoorOpen;
    [HideInInspector]
    public DoorOpener opener;
    [HideInInspector]
    public Collider doorCollider;
    public DoorMesh()
    {
    }

    private void Awake()
    {
        transform.name = Name;

    }

  



}
