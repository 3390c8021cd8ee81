/*
 * Loads and plays the video picked in the menu and keeps a seek slider in step with it. While
 * SetSliderChange(true) marks a drag, Update stops moving the slider; SetSliderChange(false) then
 * seeks to the slider's fraction of the duration.
 */
using UnityEngine;

public class MediaPlayerCtrlTouchMode : MonoBehaviour {
	public MediaPlayerCtrl MediaPlayer;
	public UISlider Slider;
	bool sliderChange = false;
	string[] fileName = { "/waltzmv.mp4", "/onemorestep.mp4", "/smallworld.mp4", "/waltz.mp4" };
	void Start () {
		// "spriteIndex" 1..4 is the video chosen in the menu.
		MediaPlayer.Load (Application.persistentDataPath + fileName [PlayerPrefs.GetInt ("spriteIndex") - 1]);
		MediaPlayer.Play ();
	}

	void Update () {
		if (!sliderChange && MediaPlayer.GetDuration () > 0)
			Slider.value = (float)MediaPlayer.GetSeekPosition () / MediaPlayer.GetDuration ();
	}

	public void PlayAndPause(){
		if (MediaPlayer.IsPlaying ())
			MediaPlayer.Pause ();
		else
			MediaPlayer.Play ();
	}

	public void SetSliderChange(bool value){
		sliderChange = value;
		if (!value)
			MediaPlayer.SeekTo ((long)(Slider.value * MediaPlayer.GetDuration ()));
	}
}
