using UnityEngine;

public class PreMenu : MonoBehaviour {
	int wait=30;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Counts frames, not seconds. The Menu loads on frame 30.
		wait--;
		if (wait == 0) {
						print ("pre start");
						Application.LoadLevel ("Menu");
				}
	}
}
