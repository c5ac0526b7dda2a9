using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Runs the tap task shared by AnimationTask objects. StartTask zeroes progress, shows the slider
/// and starts a loop that nearly freezes the animator every timer seconds, while each Taping call
/// restores speed 1 and raises Progress. Setting Progress eases the slider toward the new total.
/// Every slider change runs CheckTask, and reaching maxValue stops all coroutines, releases the
/// camera and invokes OnTaskComplete 0.1 seconds later.
/// </summary>
public class AnimationTaskManager : MonoBehaviour
{
    /// <InitialSettings>
    private static AnimationTaskManager _Instance;
    ///</InitialSettings>
    public Slider TaskSlider;

    private bool performing;

    private float progress;

    private Coroutine sliderRoutine;

    [HideInInspector]
    public UnityEvent OnTaskComplete;

    public static AnimationTaskManager Instance
    {
        get
        {
            return _Instance;
        }
    }
    private Animator CurrentAnimator;
    private void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
    }
    public float Progress
    {
        get
        {
            return progress;
        }
        set 
        {
            progress = value;
            if (sliderRoutine != null)
            {
                StopCoroutine(sliderRoutine);
            }
            // Restarting the easing sends the slider toward the latest total instead of an older
            // target.
            sliderRoutine = StartCoroutine(ChangeSliderValue(progress));
        }
    }

    private void OnEnable()
    {
        Init();
    }
    private void Init()
    {
        if (TaskSlider)
        {
            TaskSlider.gameObject.SetActive(false);
            // Completion is decided by the eased slider value, not by progress, so the task ends
            // when the slider itself reaches maxValue.
            TaskSlider.onValueChanged.AddListener((float p) => 
            {
                CheckTask();
            });
        }
        else
        {
            Debug.LogError("No Slider");
        }
    }

    private IEnumerator ChangeSliderValue(float value)
    {
        while (!Mathf.Approximately(TaskSlider.value, value))
        {
            // The slider moves at most Time.deltaTime per frame, one unit per second, so going
            // from 0 to 3 takes about three seconds.
            TaskSlider.value = Mathf.MoveTowards(TaskSlider.value, value, Time.deltaTime);
            yield return null;
        }
    }
    public void Taping(float value)
    {
        CurrentAnimator.speed = 1;
        Progress += value;
    }

    public void StartTask(Animator m_animator, float timer)
    {
        TaskSlider.gameObject.SetActive(true);
        // Sets the field and the slider directly, bypassing the setter, so the task starts empty
        // and no easing starts.
        progress = 0f;
        TaskSlider.value = 0f;
        StartCoroutine(SlowDown(m_animator, timer));
    }
    private IEnumerator SlowDown(Animator m_animator, float timer)
    {
        CurrentAnimator = m_animator;
        performing = true;
        while (performing)
        {
            yield return new WaitForSeconds(timer);
            // After each wait the animation nearly stops, and only taps restore its speed, so it
            // plays at full speed only while the player keeps tapping.
            CurrentAnimator.speed = 0.05f;
        }
    }

    public void CheckTask()
    {

        if (Mathf.Approximately(TaskSlider.value, TaskSlider.maxValue))
        {
            // This ends the slider easing and the SlowDown loop together.
            StopAllCoroutines();
            StartCoroutine(CheckTaskIEnumerator(0.1f));
        }
    }

    private IEnumerator CheckTaskIEnumerator(float timer)
    {
        CameraManager.Instance.FocusThis(false, null);
        performing = false;
        yield return new WaitForSeconds(timer);
        OnTaskComplete.Invoke();
        while (CurrentAnimator.speed != 1)
        {
            yield return null;
            CurrentAnimator.speed = 1;
        }

    }
}
