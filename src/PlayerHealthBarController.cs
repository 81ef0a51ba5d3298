using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBarController : MonoBehaviour
{
    private Image healthBar;
    
    // Start is called before the first frame update
    void Start()
    {
        healthBar=GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setHealth(float health){
        // Unity clamps fillAmount to 0..1, so health must be a fraction.
        healthBar.fillAmount=health;
    }

}
