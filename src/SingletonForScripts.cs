using UnityEngine;


/// <summary>
/// Scene-scoped singleton: duplicates are not destroyed, and the first one registered is kept.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
    private static T _instance;


    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // This is nice as you can drag the manager prefab into your scene with all its references properly set, and just make use of it in your other game objects
                _instance = FindObjectOfType(typeof(T)) as T;

                // If we didnt drag it into the scene then no worries, lets create a new one
                if (_instance == null)
                {
                    GameObject newGameObj = new GameObject();
                    newGameObj.hideFlags = HideFlags.HideAndDontSave;
                    _instance = newGameObj.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }



    public virtual void Awake()
    {
        // A later copy never replaces an existing instance, but it stays alive alongside it.
        if (_instance == null)
        {
            _instance = this as T;

        }
    }
}
