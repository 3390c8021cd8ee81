/*
 * Tracks where this cover sits relative to its panel's clip offset and tells the MenuUI object
 * which thumbnail info to show. On each physics step where that position has changed, it sends
 * ThumInfoChange. Near the centre it also records this cover's idx under "centerIndex".
 */
using UnityEngine;

public class CoverFlow : MonoBehaviour
{
    Transform mTrans;

    UIPanel mPanel;
    UISprite mSprite;
    public UIProgressBar mProgressBar;

    private float trans = -47f;
    private float scal = 1.08f;

    private float cellWidth;
    public int idx = 0;

    private GameObject GOpercent;
    private GameObject GOslider;

    Quaternion rotateValue;

    float pos;
    float dist;

    float prePos;

    void Start()
    {
        mTrans = transform;
        // Expects the UIPanel on this object's grandparent.
        mPanel = mTrans.parent.parent.GetComponent<UIPanel>();
        mSprite = GetComponent<UISprite>();
        cellWidth = 540;
    }

    void FixedUpdate()
    {
        prePos = mTrans.localPosition.x - mPanel.clipOffset.x;
        if (pos != prePos)
        {
            pos = prePos;
            // Within 10 units of centre, idx is sent as is; farther away it sends idx + 4. So idx
            // 2 sends 2 at pos 5 and 6 at pos 100.
            if (pos > -10 && pos < 10)
            {
                PlayerPrefs.SetInt("centerIndex", idx);
                GameObject.Find("MenuUI").SendMessage("ThumInfoChange", idx);
            }
            else
                GameObject.Find("MenuUI").SendMessage("ThumInfoChange", idx + 4);
        }

        dist = Mathf.Clamp(Mathf.Abs(pos), 0, cellWidth);

        if (pos < -288) pos = -288;
        if (pos > 288) pos = 288;

        float scaleValue;
        // After pos is clamped to ±288, rotateTemp falls in [-1, 1], so pos 144 gives 0.5.
        float rotateTemp = pos / 288;


        if (pos == 0) scaleValue = 0;
        else scaleValue = Mathf.Abs(scal * rotateTemp);

        if (pos == 0)
        {
            scaleValue = 0;
        }
        else
        {
            scaleValue = Mathf.Abs(trans * rotateTemp);
        }

    }

    void Update()
    {
    }
}
