/*
 * Makes an action button one-shot. AssignEvents shows Button, replaces its listeners with Events
 * and may set its sprite from the UI sprite list. A click fires OnButtonClick, then any
 * ConditionalEvents, then clears the listeners and hides the button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class ButtonEventsAssign : MonoBehaviour
{
    public Button Button;
    public ButtonSpriteType Sprite;
    public UnityEvent OnButtonClick;

    [Header("<----- For Specific Conditions ----->")]
    public ConditionalTriggerEvents ConditionalEvents;

    public void AssignEvents()
    {
        if (!Button)
        {
            Debug.LogError("Button Not Assigned");
            return;
        }
        Button.gameObject.SetActive(true);
        Button.onClick.RemoveAllListeners();
        Button.onClick.AddListener(Events);
        // None keeps the current sprite; any other value indexes ActionButtonSprite by its enum
        // number.
        if (Sprite == ButtonSpriteType.None)
        {
            return;
        }
        Button.GetComponent<Image>().sprite = UIManager.Instance.ActionButtonSprite[(int)Sprite];
    }

    private void Events()
    {
        OnButtonClick?.Invoke();
        if (ConditionalEvents)
        {
            ConditionalEvents.OnEvent();
        }
        Button.onClick.RemoveAllListeners();
        Button.gameObject.SetActive(false);
    }

    public void AddConditionalEvent(ConditionalTriggerEvents events)
    {
        ConditionalEvents = events;
    }

    public void RemoveConditionalEvent()
    {
        ConditionalEvents = null;
    }
}
