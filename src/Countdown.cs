using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The delivery clock. It runs in scaled time only while a run is in play, and at zero it hands
/// the run to GameOverScript.FailChecker once.
/// </summary>
public class Countdown : MonoBehaviour
{
    public Text timer_Text;

    float timeLeft;
    bool running;

    public void startTimer(float seconds)
    {
        timeLeft = seconds;
        running = true;
        ShowTime();
    }

    void Update()
    {
        if (!running || !GameConstants.isGameStarted)
        {
            return;
        }
        timeLeft = System.Math.Max(0, timeLeft - Time.deltaTime);
        ShowTime();
        if (timeLeft == 0)
        {
            running = false;
            GameManager._instence._GameOverScript.FailChecker();
        }
    }

    void ShowTime()
    {
        int seconds = (int)System.Math.Ceiling(timeLeft);
        timer_Text.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
