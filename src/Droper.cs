using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Acts as the drop zone for one puzzle piece and accepts only the object given to SetTarget. While
/// PuzzleManager.Draging is true, it glows white when that piece hovers and red for any other. On a
/// valid drop the piece is centred on the glow child with identity rotation and unit scale,
/// returned to its original parent, and its Dragger is disabled, and the manager counts one solved
/// piece.
/// </summary>
public class Droper : MonoBehaviour,IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    private PuzzleManager manager;
    private GameObject target;
    private Image glow;
    
    void Start()
    {
        glow = transform.GetChild(0).GetComponent<Image>();
        glow.gameObject.SetActive(false);

        manager = PuzzleManager.Instance;
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (!target || !eventData.pointerDrag.gameObject || (target != eventData.pointerDrag.gameObject))
        { 
            return;
        }

        Dragger dragger = eventData.pointerDrag.gameObject.GetComponent<Dragger>();

        RectTransform Piece = dragger.GetComponent<RectTransform>();

        // Parenting to the glow first makes a zero anchoredPosition sit at the glow's anchor;
        // moving back to originalParent keeps that world position.
        Piece.SetParent(glow.transform);

        Piece.anchoredPosition = Vector2.zero;

        Piece.rotation = Quaternion.identity;

        Piece.localScale = Vector3.one;

        Piece.SetParent(dragger.originalParent);

        glow.gameObject.SetActive(false);

        // With target cleared, this zone refuses further drops until SetTarget runs again.
        target = null;

        dragger.enabled = false;

        manager.Draging = false;

        manager.Result();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        if (!manager.Draging)
        {
            return;
        }
        if (!eventData.dragging && !target || eventData.pointerDrag.gameObject == null)
        {
            return;
        }
       
        glow.gameObject.SetActive(true);
        //Set Color
        if (eventData.pointerDrag.gameObject == target)
        {
            glow.color = Color.white;
            //puzzlepeice is correctplace
        }
        else
        {
           glow.color = Color.red;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!manager.Draging)
        {
            return;
        }
        if (!eventData.dragging && !target || eventData.pointerDrag.gameObject == null)
        {
            return;
        }
       

        glow.gameObject.SetActive(false);
    }

    public void SetTarget(GameObject obj)
    {
        target = obj;
    }
}
