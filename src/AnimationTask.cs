using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Sets up a tap-to-fill task. StartTask focuses the camera on ActorPosition, shows TapButton wired
/// to Tap, and hands the Actor and slow-down interval to AnimationTaskManager. It also gives the
/// manager this task's OnTaskComplete, with OnEventEnd added. Each tap adds TapProgress to the
/// manager's progress, and on completion OnEventEnd hides the slider and button.
/// </summary>
public class AnimationTask : MonoBehaviour
{
    public Button TapButton;
    public ButtonSpriteType Sprite;

    public Animator Actor;
    public Transform ActorPosition;  // Camera Position
    private AnimationTaskManager manager;

    public float TapProgress = 3f;
    public float SlowDownRate = 0.3f;

    public UnityEvent OnTaskStart;
    public UnityEvent OnTaskComplete;

    private void OnEnable()
    {
        manager = AnimationTaskManager.Instance;
    }

    public void StartTask()
    {
        CameraManager.Instance.FocusThis(true, ActorPosition);

        TapButton.gameObject.SetActive(true);
        // Clearing first keeps repeated StartTask calls from stacking Tap listeners.
        TapButton.onClick.RemoveAllListeners();
        TapButton.onClick.AddListener(Tap);

        manager.StartTask(Actor, SlowDownRate);

        OnTaskStart?.Invoke();

        AssignTaskCompletion();

        if (Sprite == ButtonSpriteType.None)
        {
            return;
        }
        TapButton.GetComponent<Image>().sprite = UIManager.Instance.ActionButtonSprite[(int)Sprite];

    }

    public void OnEventEnd()
    {
        //End any event after task end

        manager.TaskSlider.gameObject.SetActive(false);
        TapButton.gameObject.SetActive(false);
    }

    public void Tap()
    {
        manager.Taping(TapProgress);
    }

    private void AssignTaskCompletion()
    {
        OnTaskComplete.RemoveAllListeners();
        manager.OnTaskComplete.RemoveAllListeners();
        OnTaskComplete.AddListener(OnEventEnd);
        // The same UnityEvent instance is shared, so the manager fires this task's inspector
        // listeners plus OnEventEnd; RemoveAllListeners only clears listeners added in code.
        manager.OnTaskComplete = OnTaskComplete;
    }
}
