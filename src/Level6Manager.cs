using UnityEngine;

/// <summary>
/// Building a snowman: each Use grows the snowman one step up to maxScale, and the OK button
/// finishes it and completes the task.
/// </summary>
public class Level6Manager : MonoBehaviour
{
    /// <summary>
    /// Hidden until the first Use; it starts at startScale and grows by scaleStep per Use.
    /// </summary>
    public Transform snowman;
    public float startScale = 0.2f;
    public float scaleStep = 0.2f;
    public float maxScale = 1f;

    bool making;
    bool finished;

    void Start()
    {
        making = false;
        finished = false;
        if (snowman)
        {
            snowman.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reached through the Use button whenever no other use branch took the press.
    /// </summary>
    public void OnSnowmanMaking()
    {
        if (finished)
        {
            return;
        }

        if (!making)
        {
            // The first press shows the snowman, the scale hint and the OK button.
            making = true;
            snowman.gameObject.SetActive(true);
            snowman.localScale = Vector3.one * startScale;
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snomanScale, true);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snowmanOk, true);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.ok, true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        }
        else
        {
            float scale = Mathf.Min(snowman.localScale.x + scaleStep, maxScale);
            snowman.localScale = Vector3.one * scale;
        }

        // The Use button is hidden by every use; it is shown again while the snowman can still
        // grow, so the player can keep rolling.
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, snowman.localScale.x < maxScale);
    }

    /// <summary>
    /// The OK button; it does nothing before the snowman is started or after it is finished.
    /// </summary>
    public void OnOkButtonPressed()
    {
        if (!making || finished)
        {
            return;
        }

        finished = true;
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snomanScale, false);
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snowmanOk, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.ok, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        Invoke("EndTask", 2f);
    }

    void EndTask()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }
}
