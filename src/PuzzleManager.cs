/*
 * Runs a picture puzzle. StartPuzzle shows a randomly chosen child of PuzzleContainer, sets the
 * preview sprite at the same index, and re-enables and resets every piece under that child. Each
 * successful drop on a Droper calls Result. When the count reaches TotalPuzzlePieces, Complete
 * fires OnComplete and any added conditional event.
 */
using UnityEngine;
using UnityEngine.Events;

public class PuzzleManager : MonoBehaviour
{
    /// <InitialSettings>
    private static PuzzleManager _Instance;
    ///</InitialSettings>
    public GameObject PuzzleContainer;
    public Sprite[] PreviewSprite;

    public UnityEngine.UI.Image ViewImage;
    public bool Draging;
    public int TotalPuzzlePieces = 9; 

    public UnityEvent OnComplete;

    private ConditionalTriggerEvents OnCompleteAdditional;

    private int solvedCount;

    public static PuzzleManager Instance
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

    public void StartPuzzle()
    {
        gameObject.SetActive(true);
        solvedCount = 0;
       // The integer upper bound is exclusive, so any child index from 0 to childCount-1 can be
       // chosen, and PreviewSprite needs an entry for each.
       int Chosen = UnityEngine.Random.RandomRange(0, PuzzleContainer.transform.childCount);

        for (int i = 0; i < PuzzleContainer.transform.childCount; i++)
        {
            PuzzleContainer.transform.GetChild(i).gameObject.SetActive(false);
        }
        PuzzleContainer.transform.GetChild(Chosen).gameObject.SetActive(true);
        ViewImage.sprite = PreviewSprite[Chosen];

        Transform ParentPieces = PuzzleContainer.transform.GetChild(Chosen);


        for (int i = 0; i < ParentPieces.childCount; i++)
        {
            Dragger piece = ParentPieces.GetChild(i).GetComponent<Dragger>();
            piece.enabled = true;
            piece.init();
        }
    }

    public void Result()
    {
        solvedCount++;

        // Completion happens on exactly the TotalPuzzlePieces-th drop, 9 by default; StartPuzzle
        // resets the count to zero.
        if (solvedCount == TotalPuzzlePieces)
        {
            Complete();
        }
    }

    public void AddConditionalEvent(ConditionalTriggerEvents events)
    {
        OnCompleteAdditional = events;
    }

    public void RemoveConditionalEvent()
    {
        OnCompleteAdditional = null;
    }

    public  void Complete()
    { 
        print("puzzle Complete");
        if(OnComplete != null)
        {
           OnComplete.Invoke();
        }

        if (OnCompleteAdditional)
        {
            OnCompleteAdditional.OnEvent();
        }
    }

}
