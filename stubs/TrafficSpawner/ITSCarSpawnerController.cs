// Stand-in for the traffic system's car spawner (ITSCarSpawnerController): not its code, written
// from the game's calls. It keeps the traffic cars out on the road (cars, filled by whoever puts
// them there) and can remove them all.
using System.Collections.Generic;
using UnityEngine;

public class ITSCarSpawnerController : MonoBehaviour
{
    /// <summary>The spawner in the scene (set when it awakes).</summary>
    public static ITSCarSpawnerController Instance { get; private set; }

    /// <summary>The traffic cars on the road.</summary>
    public List<GameObject> cars = new List<GameObject>();

    void Awake() { Instance = this; }

    void OnDestroy() { if (Instance == this) Instance = null; }

    /// <summary>Removes every traffic car, after the given delay in seconds.</summary>
    public void RemoveAllCars(float delay)
    {
        foreach (GameObject car in cars)
            if (car != null) Destroy(car, delay);
        cars.Clear();
    }
}
