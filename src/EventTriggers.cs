/*
 * Exposes OnEnable and Start as inspector events: OnEnableEvent fires on every enable, and
 * OnStartEvent fires only once.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventTriggers : MonoBehaviour
{
    public UnityEvent OnEnableEvent;

    public UnityEvent OnStartEvent;

    private void OnEnable()
    {
        OnEnableEvent?.Invoke();
    }

    private void Start()
    {
        OnStartEvent?.Invoke();
    }

}
