using UnityEngine;

/// <summary>
/// The bank window of the donation level. takecheque runs after the teller's line: the window is
/// closed for further use, and the cheque is handed over (shown, to be picked up) once the line has
/// been read.
/// </summary>
public class giving_checque : MonoBehaviour
{
    public GameObject bankWindow;
    public GameObject cheque;

    public void takecheque()
    {
        if (bankWindow && bankWindow.GetComponent<Collider>())
        {
            bankWindow.GetComponent<Collider>().enabled = false;
        }
        Invoke("hand_over", 2.5f);
    }

    void hand_over()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty);
        if (cheque)
        {
            cheque.SetActive(true);
        }
    }
}
