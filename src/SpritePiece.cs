/*
 * Drag-and-drop puzzle piece on a UI canvas. While dragged, it follows the pointer; 2D trigger
 * contact with a collider named TargetName marks it placeable, tints it InColor and records the
 * target's position. On release it snaps there, fires eventToCallOnPlacement and reports to
 * puzzleHandler; otherwise it returns to StartPosition with its hint arrow shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using WelviRa;

public class SpritePiece : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

	public Vector2 StartPosition;
	public Vector3 OriginalScale;
	public Image selfObject;
	public Color InColor;
	public Color OutColor;
	public PuzzleGameHandler puzzleHandler;
	public bool FitScale;
	public bool CallOnlyEvent;
	public UnityEvent eventToCallOnPlacement;
	public GameObject Arrow, TargetArrow;
	public GameObject Tutorial;

	[HideInInspector]
	bool CanBePlaced;
	Vector2 TargetPosition;
	public string TargetName = string.Empty;

	private bool CanMove = true;

	void Start () {
		if (!selfObject)
		{
			selfObject = GetComponent <Image> ();
		}
		// Captured at startup as the return point for failed drops.
		StartPosition = selfObject.rectTransform.position;
		OriginalScale = selfObject.rectTransform.localScale;
	}
	
	void Update () {
	}

	public void OnDrag(PointerEventData pt)
	{
		if (CanMove)
		{
			selfObject.rectTransform.position = Input.mousePosition;
		}
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit2D h = Physics2D.Raycast(Input.mousePosition, r.direction);
	}

	public void OnBeginDrag(PointerEventData pt)
	{
		if(Arrow)
			Arrow.SetActive(false);
		if (TargetArrow)
		{
			TargetArrow.SetActive(true);
		}
	}

	public void OnEndDrag(PointerEventData pt)
	{
		if (CanBePlaced)
		{
			PlaceOnTarget();
			if(Arrow)
				Arrow.SetActive(false);
			if (TargetArrow)
			{
				TargetArrow.SetActive(false);
			}
		}
		else
		{
			transform.position = StartPosition;
			if(Arrow)
				Arrow.SetActive(true);
			if (TargetArrow)
			{
				TargetArrow.SetActive(false);
			}
		}
	}

	public void ResetElementOnDefault()
	{
		transform.position = StartPosition;
		GetComponent <CanvasGroup> ().blocksRaycasts = false;
	}

	public void OnDrop(PointerEventData pt)
	{
		selfObject.rectTransform.position = StartPosition;
		Debug.Log("Dropped");
	}

	void PlaceOnTarget()
	{
		if(Tutorial)
			Tutorial.SetActive(false);
		
		// With CallOnlyEvent the piece stays where it was dropped, but the event and the piece
		// count still run.
		if (!CallOnlyEvent)
		{
			transform.position = TargetPosition;
		}
		eventToCallOnPlacement.Invoke ();
		// Turning off blocksRaycasts stops the piece receiving pointer events, so it can no longer
		// be dragged; a CanvasGroup is required.
		GetComponent <CanvasGroup> ().blocksRaycasts = false;

		selfObject.color = OutColor;
		if (puzzleHandler)
		{
			puzzleHandler.Inc_Fixed_Piece();
		}
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
		// Matching is by object name, so the target collider's name must equal TargetName exactly.
		if (col.name == TargetName)
		{
			CanBePlaced = true;
			// FitScale adopts the target's scale only while the two overlap; exit restores
			// OriginalScale.
			if (FitScale)
			{
				selfObject.rectTransform.localScale = col.transform.localScale;
			}
			TargetPosition = col.GetComponent <Image> ().rectTransform.position;
			selfObject.color = InColor;
		}
    }
    private void OnTriggerExit2D(Collider2D col)
    {
		if (col.name == TargetName)
		{
			CanBePlaced = false;
			if (FitScale)
			{
				
				selfObject.rectTransform.localScale = OriginalScale;
			}
			selfObject.color = OutColor;
		}
    }
}
