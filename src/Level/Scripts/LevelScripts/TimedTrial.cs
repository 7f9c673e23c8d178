/*
 * Runs a countdown driven by two marker objects. While startPoint is inactive, timer ticks down
 * and is shown. When endPoint goes inactive, the timer is zeroed and hidden. If it goes below
 * zero, the out-of-time UI appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimedTrial : MonoBehaviour
{
    public GameObject startPoint;
    public GameObject endPoint;
    public float timer;
    public GameObject outOfTimeUI;
    public Text timerText;
    Text timeOutText;

    void Start()
    {
        timerText.enabled = false;
        outOfTimeUI.SetActive(false);
        // Passing true finds the Text even on the inactive out-of-time UI.
        timeOutText = outOfTimeUI.GetComponentInChildren<Text>(true);
    }

    void Update()
    {
        // All three checks run every frame in this order, so an inactive end marker zeroes the
        // timer even while the start branch is still counting.
        if(startPoint.activeInHierarchy == false)
        {
            BeginTimer();
        }
        if(endPoint.activeInHierarchy == false)
        {
            RestartTimer();
        }
        if(timer < 0)
        {
            timeOutText.text = "Out of Time";
            outOfTimeUI.SetActive(true);
            RestartTimer();
        }
    }

    public void BeginTimer()
    {
        // The text is written before the decrement, and the f0 format rounds to whole seconds, so
        // 9.6 shows as 10.
        timerText.text = timer.ToString("f0");
        timer -= Time.deltaTime;
        timerText.enabled = true;
    }

    public void RestartTimer()
    {
        timer = 0;
        timerText.enabled = false;
    }
}
