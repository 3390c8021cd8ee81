/*
 * Mode selection screen: it sets the background from the stored spriteIndex, and each button loads
 * a scene.
 */
using UnityEngine;

public class ModeSelectUICtrl : MonoBehaviour {
	public UISprite Background;
	void Start () {
		Background.spriteName = "02_mode_bg0"+PlayerPrefs.GetInt ("spriteIndex");
	}
	
	public void DiveModeClick(){
		Application.LoadLevel ("Tutorial");
	}
	public void TouchModeClick(){
		Application.LoadLevel ("TouchMode");
	}
	public void BackBtnClick(){
		Application.LoadLevel ("Menu");
	}
}
