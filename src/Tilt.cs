/*
 * Returns to Menu when the head is rolled to about 270 degrees soon after being held level.
 */
using UnityEngine;

public class Tilt : MonoBehaviour {
	Quaternion temp;
	bool tiltCheck = false;
	int wait = 60; // 1초
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		temp = Cardboard.SDK.HeadRotation;
		// Every frame with a near-level roll re-arms the check and refills the frame window.
		if (temp.eulerAngles.z <= 20f || temp.eulerAngles.z >= 340f ){
			tiltCheck = true;
			wait = 60;
		}

		// After the head leaves level, the roll has 60 frames to reach the 260–280 band; once the
		// count reaches zero, nothing happens until the head is level again.
		if (tiltCheck && wait > 0) {
			wait--;
			if (check()){
				Application.LoadLevel("Menu");
			}
		}
	}

	bool check(){
		temp = Cardboard.SDK.HeadRotation;
		if (temp.eulerAngles.z >= 260) {
			if(temp.eulerAngles.z <= 280){
				return true;
			}
		}
		return false;
	}
}
