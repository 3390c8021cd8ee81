/*
 * Swaps the play and pause buttons, toggles playback, and restarts the touch-mode idle timer.
 */
using UnityEngine;

public class PlayAndPauseButton : MonoBehaviour {
	public GameObject Button;
	public GameObject self;
	public MediaPlayerCtrlTouchMode MPCT;
	public TouchModeUICtrl TMUC;
	void OnClick(){
		Button.SetActive (true);
		self.SetActive (false);
		MPCT.PlayAndPause ();
		TMUC.InitWaitingTime ();
	}
}
