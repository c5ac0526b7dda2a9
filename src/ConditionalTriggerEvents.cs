/*
 * Wraps an inspector-set UnityEvent so other scripts can fire it through OnEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class ConditionalTriggerEvents : MonoBehaviour
{
    public UnityEvent OnTriggerEvent;

    public void OnEvent()
    {
        OnTriggerEvent?.Invoke();
    }
}
