/*
 * A ScrollRect that snaps horizontally to one of a fixed number of evenly spaced pages. When a
 * drag ends, it rounds the horizontal normalized position to the nearest page and targets that
 * page, keeping the current vertical position. While no drag is in progress, Update eases toward
 * the target each frame and sets it exactly once the gap is under 0.009.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectSnap : ScrollRect{
	[SerializeField][Range(1, 99)]
	public int pages = 4;
	[SerializeField][Range(1, 50)]
	public float smooth = 10f;
	
	private Vector2 targetPosition;
	private bool dragging;
	private float ratePerPage;
	public int currentIndex;

	protected override void Awake(){
		// Step between pages in normalized position: 4 pages gives 1/3; a single page stays at 0.
		ratePerPage = 1f / Mathf.Max(1, pages-1);
		Debug.Log("Awake : pages = " + pages);
		Debug.Log ("Awake : ratePerPage = " + ratePerPage);
	}
	
	protected override void Start(){
		// The first target comes from currentIndex, so a page set on the public field is used at
		// start.
		targetPosition = GetSnapPosition();
		Debug.Log ("Start : ratePerPage = " + targetPosition);
	}
	
	private void Update(){
		if(dragging){
			return;
		}
		if(normalizedPosition == targetPosition){
			return;
		}
		// The factor is smooth times frame time, for example 10 × 0.016 = 0.16 of the remaining
		// gap per frame.
		normalizedPosition = Vector2.Lerp(normalizedPosition, targetPosition, smooth * Time.deltaTime);
		if(Vector2.Distance(normalizedPosition, targetPosition) < 0.009f){
			normalizedPosition = targetPosition;
		}
	}
	
	private void UpdateIndex(){
		// With 4 pages, x = 0.45 gives 0.45 / 0.333 = 1.35, which rounds to page 1. The clamp
		// keeps overscroll past either end on a valid page.
		int i = Mathf.RoundToInt (normalizedPosition.x/ratePerPage);
		i = Mathf.Clamp(i, 0, (pages-1));
		currentIndex = i;
	}
	
	private Vector2 GetSnapPosition(){
		return new Vector2 (currentIndex * (ratePerPage), normalizedPosition.y);
	}
	
	public override void OnBeginDrag(PointerEventData eventData){
		base.OnBeginDrag(eventData);
		dragging = true;
	}

	public override void OnEndDrag(PointerEventData eventData){
		base.OnEndDrag (eventData);
		UpdateIndex ();
		targetPosition = GetSnapPosition();
		dragging = false;			
	}
}
