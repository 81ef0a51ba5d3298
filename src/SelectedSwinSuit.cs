using UnityEngine;

public class SelectedSwinSuit : MonoBehaviour
{
    public SkinnedMeshRenderer baby;
    public Material[] dressMat;
    // Start is called before the first frame update
    void Start()
    {
        // The saved SwimSuit index must be within dressMat; an unset key gives 0.
        baby.material = dressMat[PlayerPrefs.GetInt("SwimSuit")];
    }
}
