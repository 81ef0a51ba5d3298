using UnityEngine;
/// <summary>
/// Persistent singleton: the first instance survives scene loads and any later duplicates destroy
/// themselves.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    private static T _instance;


    public static T Instance
    {
        get
        {
            // Unity's null check also catches an instance that has been destroyed, so a
            // replacement is found or created.
            if (_instance == null)
            {
                // This is nice as you can drag the manager prefab into your scene with all its references properly set, and just make use of it in your other game objects
                _instance = FindObjectOfType(typeof(T)) as T;

                // If we didnt drag it into the scene then no worries, lets create a new one
                if (_instance == null)
                {
                    GameObject newGameObj = new GameObject();
                    // A created instance is hidden and not saved with the scene.
                    newGameObj.hideFlags = HideFlags.HideAndDontSave;
                    _instance = newGameObj.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }



    public virtual void Awake()
    {
        // Called before the duplicate check, so it also applies to the object that is then
        // destroyed.
        DontDestroyOnLoad(gameObject);
        if (_instance == null)
        {
            _instance = this as T;
        }
        // Instance read before this Awake may already have found and stored this very object.
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
