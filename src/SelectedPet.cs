using UnityEngine;

public class SelectedPet : MonoBehaviour
{
    public GameObject[] pets;
    // Start is called before the first frame update
    void Start()
    {
        // The saved SelectedPet index picks which pet is shown; an unset key shows pets[0].
        pets[PlayerPrefs.GetInt("SelectedPet")].SetActive(true);
    }
}
