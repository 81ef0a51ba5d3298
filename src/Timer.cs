using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown for the mini-games. startTimer(seconds) starts it; when it runs out, the mini-game on
/// the same object is asked for its result through WinLoseCheck. Setting stop ends the countdown
/// without a result. It counts scaled time, so a paused game pauses it.
/// </summary>
public class Timer : MonoBehaviour
{
    /// <summary>
    /// Shows the time left as "mm:ss"; optional.
    /// </summary>
    public Text timerText;
    public bool stop;

    float timeLeft;
    bool running;

    public void startTimer(int seconds)
    {
        timeLeft = seconds;
        stop = false;
        running = true;
        ShowTime();
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        if (stop)
        {
            running = false;
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f)
        {
            timeLeft = 0f;
            running = false;
            ShowTime();
            // Every mini-game that keeps a Timer decides its own win or loss in WinLoseCheck.
            gameObject.SendMessage("WinLoseCheck", SendMessageOptions.DontRequireReceiver);
            return;
        }
        ShowTime();
    }

    void ShowTime()
    {
        if (!timerText)
        {
            return;
        }
        int seconds = Mathf.CeilToInt(timeLeft);
        timerText.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
