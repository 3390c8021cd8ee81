/*
 * Rotates this object by dragging one finger, and shows the touch-mode UI on a tap that does not
 * move.
 */
using UnityEngine;

public class TouchDrag : MonoBehaviour {
	private float xValue;
	private float yValue;
	private bool moveCheck;
	public TouchModeUICtrl TMUC;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Began arms the tap flag; any Moved phase cancels it.
		if(Input.touchCount > 0 ){ if (Input.GetTouch(0).phase == TouchPhase.Began) {moveCheck=true;} }
		if(Input.touchCount > 0 ){ if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				moveCheck=false;
				xValue+=Input.GetTouch(0).deltaPosition.x;
				yValue+=Input.GetTouch(0).deltaPosition.y;
				
				// Pitch and yaw are the accumulated drag divided by 8, e.g. an 80-pixel drag to
				// the right gives a yaw of -10 degrees.
				transform.rotation = Quaternion.Euler(new Vector3((yValue)/8,-(xValue)/8, 0)); 
			} }
		if(Input.touchCount > 0 ){ if (Input.GetTouch(0).phase == TouchPhase.Ended && moveCheck) {TMUC.UISetActivity(true);} }
	}
	/// <summary>
	/// Resets the view and the accumulated drag, and restarts the idle timer.
	/// </summary>
	public void ReCenter () {
		TMUC.InitWaitingTime();
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		xValue=0;
		yValue=0;
	}
}
