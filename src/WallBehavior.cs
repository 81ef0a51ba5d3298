/*
 * Runs a two-pass wall-painting task. StartBehavior enables the collider and the use button.
 * StartPainting places the player at PlayerStandingPosition, marks them busy and plays the paint
 * animation. After 2 seconds the material alpha begins to rise each frame, and at 6 seconds
 * EndTask runs. The first EndTask advances the objective and re-arms the wall, and the second
 * completes the quest.
 */
using UnityEngine;

public class WallBehavior : MonoBehaviour
{
    bool paintCheck;
    int count;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (paintCheck)
        {
            Color c = this.gameObject.GetComponent<Renderer>().material.color;
            // At 0.04 per second, the 4 seconds between ChangeAlpha and EndTask raise alpha by
            // about 0.16 per pass.
            c.a = c.a+0.04f*Time.deltaTime;
            this.gameObject.GetComponent<Renderer>().material.color = c;
        }
    }
    public void StartBehavior()
    {
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
    }
    public void StartPainting()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        GameObject.FindGameObjectWithTag("Player").transform.localPosition = GameObject.Find("PlayerStandingPosition").transform.localPosition;
        GameObject.FindGameObjectWithTag("Player").transform.localEulerAngles = GameObject.Find("PlayerStandingPosition").transform.localEulerAngles;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetTrigger("paint");
        Invoke("ChangeAlpha", 2);
		Invoke ("EndTask", 6);
    }
    void ChangeAlpha()
    {
        paintCheck = true;
    }
	void EndTask()
	{
        count++;
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        // count reaches 2 on the second pass, and only that pass completes the quest.
        if (count == 2)
        {
            FindObjectOfType<HandPosition>().lookRotate = false;
            FindObjectOfType<QuestSystem>().TaskComplete();
            paintCheck = false;
        }
		else
		{
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            // The collider and the use button are enabled again for the second pass.
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            paintCheck = false;
        }
	}
}
