/*
 * Plays a Dialogue through three parallel queues: sentences, actor action numbers and UnityEvents.
 * Init must run first. StartDialogue sets the camera target and actor, opens the box and shows the
 * first sentence. Each DisplayNextSentence(true) call fires the next event, types the next
 * sentence one letter per frame, and switches the actor to the next action, or to 0 once actions
 * run out. The box closes when sentences are used up, and SkipDialogue closes it and fires every
 * remaining event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class DialogueManager : MonoBehaviour
{
    /// <InitialSettings>
    private static DialogueManager _Instance;
    ///</InitialSettings>

    /// <UI_Elements>
    [Header("<---- UI---->")]
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public Animator DialogueBoxAnimator;
    /// </UI_Elements>

    // Queue to track remaining sentences
    private Queue<string> sentences;
    private Queue<Actions> actions;
    private Queue<UnityEvent> events;

    
    private bool isDialoging;
    private Animator m_Animator;

    private UIManager UI;
    private CameraManager camera;

    private bool singleAction;
    public static DialogueManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    private void Awake()
    {
        if (!_Instance)
        {
            _Instance = this;
        }
    }
    public void Init()
    {
        sentences = new Queue<string>();
        actions = new Queue<Actions>();
        events = new Queue<UnityEvent>();

        m_Animator = null;

        camera = CameraManager.Instance;
    }

    public void StartDialogue(Dialogue dialogue)
    {
        if (!dialogue.Focus)
        {
            Debug.LogError("There is No Focus For Dialogue");
            return;
        }
        camera.SetTarget(dialogue.Focus);

       
        if (dialogue.Actor)
        {
            // Without an Actor, m_Animator keeps whatever the previous dialogue set, or null after
            // Init.
            m_Animator = dialogue.Actor;
        }

        singleAction = dialogue.singleAction;

        Dialoging(true);
        nameText.text = dialogue.name;

        sentences.Clear();
        actions.Clear();
        events.Clear();

        foreach(string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        foreach (Actions action in dialogue.ActionAnimation)
        {
            actions.Enqueue(action);
        }

        foreach (UnityEvent triggerEvent in dialogue.TriggerEvents)
        {
            events.Enqueue(triggerEvent);
        }

        // The first sentence fires no event. With sentences s1 to s3 and events e1 and e2, the
        // start shows s1, the next calls give e1 with s2 and e2 with s3, and the third call closes
        // the box.
        DisplayNextSentence(false);
    }

    public void DisplayNextSentence(bool EventCall)
    {
        // Running out of sentences closes the dialogue, but a pending event still fires below
        // before the second check returns.
        if (sentences.Count == 0)
        {
            EndDialogue();
        }

        if (EventCall && events.Count != 0)
        {
            events.Dequeue()?.Invoke();
        }

        if(sentences.Count == 0)
        {
            return;
        }

        // Stops the previous typing and action switch so letters from two sentences never mix.
        StopAllCoroutines();

        string sentence = sentences.Dequeue();
        StartCoroutine(TypeSentence(sentence));    //Type current sentence
       
        if(m_Animator == null)
        {
            return;
        }
       
        if(actions.Count == 0)
        {
            StartCoroutine(NextAnimation(0));
        }
          
        else
        {
            int action = (int)actions.Dequeue();   // change the action animation
            StartCoroutine(NextAnimation(action));
        }
    }

    private IEnumerator NextAnimation(int action)
    {
        // Leaves the animator alone when the same action is already playing.
        if (m_Animator.GetBool("Action") && m_Animator.GetInteger("ActionType") == action)
        {
            yield break;
        }
        m_Animator.SetBool("Action", false);
        m_Animator.applyRootMotion = false;
        yield return new WaitForSeconds(0.1f);
        m_Animator.applyRootMotion = true;
        m_Animator.SetBool("Action", true);
        m_Animator.SetInteger("ActionType", action);
    }
    private IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = string.Empty;

        foreach(char letter in sentence)
        {
            dialogueText.text += letter;
            yield return null;
        }
    }

    public void EndDialogue()
    {
        Dialoging(false);
    }

    public void SkipDialogue()
    {
        Dialoging(false);
        if (events.Count != 0)
        {
            while (events.Count != 0)
            {
                events.Dequeue()?.Invoke();
            }
        }
    }
    private void Dialoging(bool IsDialoging)
    {
        isDialoging = IsDialoging;
        camera.Focus(IsDialoging);

        DialogueBoxAnimator.SetBool("IsOpen", IsDialoging);

        // Single-action dialogues leave the actor's Action flag to NextAnimation.
        if (singleAction) return;

        if(m_Animator)
        m_Animator.SetBool("Action", IsDialoging);
    }
}
