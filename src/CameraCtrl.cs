/*
 * On Android only, a one-finger drag rotates this object each frame.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                Vector3 tv;
                // Horizontal drag turns about Y and vertical drag about Z, with X kept at zero, so
                // a delta of (3, -2) rotates by (0, 3, -2) degrees.
                tv.y = touchDeltaPosition.x;
                tv.z = touchDeltaPosition.y;
                tv.x = 0;

                Debug.Log("log : " + tv.x);

                transform.Rotate(tv);
            }
        }
    }



}
