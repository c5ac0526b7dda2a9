/*
 * Delays Events by the given number of seconds. While waiting it can focus the camera on
 * FocusPoint and show a countdown in TimerText. The camera is released afterward only when
 * foucsAuto is set.
 */
using UnityEngine;
using UnityEngine.Events;
using  TMPro;

public class DelayTriggerEvent : MonoBehaviour
{
    public UnityEvent Events;
    public Transform FocusPoint;
    public bool foucsAuto;
    public TextMeshProUGUI TimerText;

    public void TriggerEvent(float time)
    {
        StartCoroutine(TriggerEventIEnumerator(time));
    }

    private System.Collections.IEnumerator TriggerEventIEnumerator(float time)
    { 
        if(FocusPoint)
        CameraManager.Instance.FocusThis(true, FocusPoint);

        if (TimerText)
        {
            float timer = time;
            while (!Mathf.Approximately(timer, 0))
            {
                TimerText.gameObject.SetActive(true);
                // The countdown drops by frame time and is shown rounded to whole seconds, so 2.6
                // seconds left shows 3.
                timer = Mathf.MoveTowards(timer, 0, Time.deltaTime);
                TimerText.text = timer.ToString("F0");
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(time);
        }

        if (TimerText)
        {
            TimerText.gameObject.SetActive(false);
        }

        if (FocusPoint && foucsAuto)
            CameraManager.Instance.FocusThis(false, null);

        Events?.Invoke();
    }
}
