// Stand-in for the NGUI widgets the scripts use: only the members they call. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    float mAlpha = 1f;
    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public Color color;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIProgressBar : UIWidget
{
    public float value;
}

/// <summary>The seek slider.</summary>
public class UISlider : UIProgressBar { }

/// <summary>The scroll view's panel; the host moves clipOffset as a scroll would.</summary>
public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}
