/*
 * Shows and hides the touch-mode controls. While the controls are shown, dragging is disabled and
 * WaitingTime counts frames; the controls hide at 200 or on a tap on empty space.
 */
using UnityEngine;

public class TouchModeUICtrl : MonoBehaviour {
	public GameObject UI;
	public TouchDrag TD;
	public int WaitingTime;
	public GameObject PlayButton;
	bool WaitingCheck;
	public Camera m_camera;
	bool btnClick=false;
	void Start () {
		PlayButton.SetActive (false);
		UISetActivity (false);
	}
	public void buttonClick(){
		btnClick = true;
	}
	void Update () {
		// Each new touch clears btnClick, so only a button pressed during this touch marks it as
		// handled.
		if(Input.touchCount > 0 ){ if (Input.GetTouch(0).phase == TouchPhase.Began) {btnClick=false;} }
		if(Input.touchCount > 0 ){ if (Input.GetTouch(0).phase == TouchPhase.Ended && !btnClick ) { // empty click
						Vector2 touchPos =  m_camera.ScreenToWorldPoint( Input.GetTouch(0).position );
						Ray2D ray = new Ray2D(touchPos, Vector2.zero);
						RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
						// No 2D collider under the finger counts as empty space: WaitingTime jumps
						// to 200, which hides the UI further down in this frame.
						if (hit.collider == null){
							print (hit.collider);
							WaitingTime=200;
						}
				}}

		if (WaitingTime == 200) {
				UISetActivity (false);
				}
		if (WaitingCheck)
				WaitingTime++;
	}

	/// <summary>
	/// Called by other controls to keep the UI from hiding.
	/// </summary>
	public void InitWaitingTime(){
		WaitingTime = 0;
	}

	public void EmptyClick(){
		print ("click");
		UISetActivity (false);
	}
	/// <summary>
	/// Showing the UI disables TouchDrag and starts the timer; hiding it re-enables dragging and
	/// resets the timer.
	/// </summary>
	public void UISetActivity(bool value){
		if(value)  {
			TD.enabled=false;
			WaitingCheck=true;
		} else {
			TD.enabled=true;
			WaitingCheck=false;
			InitWaitingTime();
		}
		UI.SetActive (value);
	}

}
