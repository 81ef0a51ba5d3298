using UnityEngine;

/// <summary>
/// A cord of the guitar mini-game. It slides down its lane toward the blockers; when it runs into a
/// raised blocker GuitarHeroGame scores it, and a cord that gets past is gone after lifeTime seconds.
/// </summary>
public class GuitarCord : MonoBehaviour
{
    public float speed = 4f;
    public float lifeTime = 4f;

    private void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    private void Update()
    {
        transform.localPosition += Vector3.forward * speed * Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Blocker"))
        {
            FindObjectOfType<GuitarHeroGame>().AddScore(GetComponent<Collider>());
        }
    }
}
