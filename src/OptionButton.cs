/*
 * On the OnClick message, loads the Setting scene asynchronously.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour {
	
	void OnClick(){
		Application.LoadLevelAsync("Setting");
	}
}
