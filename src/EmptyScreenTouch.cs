using UnityEngine;

/// <summary>
/// Hides the controls on any mouse press or when the first touch ends, anywhere on screen.
/// </summary>
public class EmptyScreenTouch : MonoBehaviour
{
    public TouchModeUICtrl UICtrl;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            UICtrl.UISetActivity(false);
        }
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                UICtrl.UISetActivity(false);
            }
        }
    }
}
