using UnityEngine;

public class MoveScene : MonoBehaviour {
	public string sceneName;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Returns to the scene named in sceneName.
		if (Input.GetKeyDown (KeyCode.Escape)) { // 옵션에서 android backkey 눌렸을 때
						Debug.Log ("escape");
						Application.LoadLevelAsync (sceneName);
				}
	}
}
