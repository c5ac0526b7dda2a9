using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Makes a UI puzzle piece draggable. While dragged, the piece follows the pointer, sits above its
/// siblings and stops blocking raycasts, so the Droper underneath receives pointer and drop events;
/// PuzzleManager.Draging is also set. Releasing snaps the piece back to where the drag began, and a
/// correct drop is handled by the Droper, which disables this component.
/// </summary>
public class Dragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private PuzzleManager manager;
    private Vector2 DragStartPosition;
    private CanvasGroup canvasGroup;

    public Droper DropeZone;
    [HideInInspector]
    private Vector3 originalPos;
    private Vector3 defaultSize;

    public Transform originalParent;

   private void OnEnable()
    {
        // Registers this piece as the only object its drop zone accepts.
        DropeZone.SetTarget(this.gameObject);
    }
    public void init()
    {
        // Until Start records the position and scale, both are zero, so there is nothing to
        // restore yet.
        if(defaultSize == Vector3.zero && originalPos == Vector3.zero)
        { //this is just sample to check if Position is initized or not
            return;
        }
        transform.position = originalPos;
        transform.localScale = defaultSize;
        if (canvasGroup)
        {
            canvasGroup.blocksRaycasts = true;
        }
    }
    private void Start()
    {
        DragStartPosition = transform.position;
        canvasGroup = GetComponent<CanvasGroup>();
        manager = PuzzleManager.Instance;

        originalPos = transform.position;
        defaultSize = transform.localScale;
        originalParent = transform.parent;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        DragStartPosition = transform.position;
        canvasGroup.blocksRaycasts = false;
        manager.Draging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
        transform.SetAsLastSibling();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = DragStartPosition;
        manager.Draging = false;
        canvasGroup.blocksRaycasts = true;
    }
}
