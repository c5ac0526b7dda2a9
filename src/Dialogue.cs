using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One conversation: who speaks, where the camera looks, and per sentence an action animation and an
/// event, paired by order.
/// </summary>
[Serializable]
public class Dialogue
{
    public string name;
    public Transform Focus;
    public Animator Actor;
    public string[] sentences;
    public Actions[] ActionAnimation;
    public UnityEvent[] TriggerEvents;
    public bool singleAction;
}
