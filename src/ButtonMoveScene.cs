/*
 * Stores which of four thumbnails was clicked, then loads the scene named in sceneName
 * asynchronously. For "Sprite 1" to "Sprite 4", a matching UISprite name makes the click do
 * nothing. Any other UISprite name saves the number 1 to 4 under "spriteIndex" before the load.
 */
using UnityEngine;

public class ButtonMoveScene : MonoBehaviour
{
    public string sceneName;
    public GameObject sprite;

    private void OnClick()
    {
        if (sprite != null)
        {
            // Each branch pairs a GameObject name with its own sprite name. A null sprite or any
            // other name skips every branch and goes straight to the scene load, leaving
            // "spriteIndex" as it was.
            if (sprite.name.Equals("Sprite 1"))
            {
                if (sprite.GetComponent<UISprite>().spriteName.Equals("01_list_thum01_black"))
                {
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt("spriteIndex", 1);
                }
            }
            else if (sprite.name.Equals("Sprite 2"))
            {
                if (sprite.GetComponent<UISprite>().spriteName.Equals("01_list_thum02_black"))
                {
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt("spriteIndex", 2);
                }
            }
            else if (sprite.name.Equals("Sprite 3"))
            {
                if (sprite.GetComponent<UISprite>().spriteName.Equals("01_list_thum03_black"))
                {
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt("spriteIndex", 3);
                }
            }
            else if (sprite.name.Equals("Sprite 4"))
            {
                if (sprite.GetComponent<UISprite>().spriteName.Equals("01_list_thum04_black"))
                {
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt("spriteIndex", 4);
                }
            }
        }
        Application.LoadLevelAsync(sceneName);
    }
}
