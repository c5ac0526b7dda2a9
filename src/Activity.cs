/*
 * Runs one activity's lifecycle. The object hides itself on Awake, and each time it is enabled it
 * pushes its start time and time settings to the UI and time managers, logs a start event, and
 * fires OnInit after OnInitDelayTimer seconds. Completion, whether immediate or delayed, reports
 * Cash to the UI, requests completion ads, logs, then fires OnComplete. Failure only fires
 * OnFailed.
 */
using UnityEngine;
using UnityEngine.Events;
using  TMPro;

public class Activity : MonoBehaviour
{
    public TimeSettings timesetting;

    public int Cash = 100;
    public string Time = "7:00 AM";
    public float OnInitDelayTimer;

    public float OnCompleteDelayTimer;
    public UnityEvent OnInit;

    public UnityEvent OnComplete;
    public UnityEvent OnFailed;

    private UIManager UI;

    private void Awake()
    {
        // It starts hidden, and ActivityManager.NextActivity enables the chosen activity, which
        // runs OnEnable.
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        Init();
        OnActivityInit();
    }

    private void Init()
    {
        UI = UIManager.Instance;
        UI.TimerTxt.text = Time;
        TimeManager.Instance.SetTime(timesetting);
        GameManager.Instance.GoogleAnalytic(gameObject.name + " Activity Start");
    }

    public void OnActivityInit()
    {
       StartCoroutine(OnActivityInitIEnumerator(OnInitDelayTimer));
    }

    private System.Collections.IEnumerator OnActivityInitIEnumerator(float timer)
    {
        yield return new WaitForSeconds(timer);
        OnInit?.Invoke();
    }

    public void ActivityComplete(float delay)
    {
        StartCoroutine(OnCompleteIEnumerator(delay));
    }

    private System.Collections.IEnumerator OnCompleteIEnumerator(float delay)
    {
        yield return new WaitForSeconds(delay);
        ActivityComplete();
    }

    public void ActivityComplete()
    {
        // UI is only set in Init, so completing requires the object to have been enabled at least
        // once.
        UI.ActivityComplete(Cash);
        GameManager.Instance.LevelCompletedAds();
        GameManager.Instance.GoogleAnalytic(gameObject.name + " Activity Completed");
        OnComplete?.Invoke();
    }

    public void ActivityFailed()
    {
        OnFailed?.Invoke();
    }
}
