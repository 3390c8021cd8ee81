/*
 * A click on the slider tells the player that slider-driven changes are off.
 */
using UnityEngine;

public class SeekSlider : MonoBehaviour {
	public GameObject PauseButton;
	public GameObject PlayButton;
	public TouchDrag TD;
	public MediaPlayerCtrlTouchMode MPCT;

	void OnClick(){
		Debug.Log ("slider click");
		MPCT.SetSliderChange (false);
	}
}
