/*
 * Shows a seven-page tutorial over a full-screen background, with arrow buttons to page through
 * it. A menu button returns to the main menu by swapping which of the two components on this
 * object is enabled. imgNo holds the current page, and the arrows keep it between 1 and 7.
 */
using UnityEngine;

[System.Serializable]
public class TutorialScript : MonoBehaviour
{
    public Texture2D imgAbout;
    public Texture2D imgControls1;
    public Texture2D imgControls2;
    public Texture2D imgOtherControls;
    public Texture2D imgGameMode;
    public Texture2D imgDrift;
    public Texture2D imgSoundControls;
    public Texture2D imgIpodControls;
    public Texture2D backTexture;
    public GUIStyle rightBtnStyle;
    public GUIStyle leftBtnStyle;
    public GUIStyle customGuiStyle_menu;

    public float throttleLeftButtonAlpha;
    public float throttleRightButtonAlpha;

    /// <summary>
    /// Current page from 1 to 7; OnGUI maps each value to its texture.
    /// </summary>
    private int imgNo = 1;

    public void OnGUI()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), backTexture);

        if (imgNo == 1)
        {
            // Page images are drawn in screen pixels with a 10-pixel margin, before the scaling
            // matrix is applied.
            GUI.DrawTexture(new Rect(10f, 10f, Screen.width - 20, Screen.height - 20), imgAbout);
        }
        else if (imgNo == 2)
        {
            GUI.DrawTexture(new Rect(10f, 10f, Screen.width - 20, Screen.height - 20), imgControls1);
        }
        else if (imgNo == 3)
        {
            GUI.DrawTexture(new Rect(10f, 10f, Screen.width - 20, Screen.height - 20), imgControls2);
        }
        else if (imgNo == 4)
        {
            GUI.DrawTexture(new Rect(10f, 10f, Screen.width - 20, Screen.height - 20), imgOtherControls);
        }
        else if (imgNo == 5)
        {
            GUI.DrawTexture(new Rect(10f, 10f, Screen.width - 20, Screen.height - 20), imgGameMode);
        }
        else if (imgNo == 6)
        {
            GUI.DrawTexture(new Rect(10f, 10f, Screen.width - 20, Screen.height - 20), imgDrift);
        }
        else
        {
            if (imgNo == 7)
            {
                GUI.DrawTexture(new Rect(10f, 10f, Screen.width - 20, Screen.height - 20), imgSoundControls);
            }
        }

        // Buttons below use a 480 by 320 layout scaled to the screen. On a 960 by 640 screen both
        // factors are 2, so the 120-wide menu button becomes 240 pixels wide.
        float scale_x = Screen.width / 480f;
        float scale_y = Screen.height / 320f;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale_x, scale_y, 1f));

        // Enabling MainMenu and disabling this script means only one of them draws its GUI from
        // then on.
        if (GUI.Button(new Rect(176f, 268f, 120f, 32f), string.Empty, customGuiStyle_menu))
        {
            // Load Main Menu
            MainMenu.isAnimate = false;
            gameObject.GetComponent<MainMenu>().enabled = true;
            gameObject.GetComponent<TutorialScript>().enabled = false;
        }

        // Dims the arrow that cannot move to 0.4 alpha: the left one on page 1 and the right one
        // on page 7.
        if (imgNo == 1)
        {
            throttleLeftButtonAlpha = 0.4f;
            throttleRightButtonAlpha = 1f;
        }
        else
        {
            if (imgNo == 7)
            {
                throttleLeftButtonAlpha = 1f;
                throttleRightButtonAlpha = 0.4f;
            }
            else
            {
                throttleLeftButtonAlpha = 1f;
                throttleRightButtonAlpha = 1f;
            }
        }

        // GUI.color applies to the controls drawn after it, so each arrow's alpha is set just
        // before its button.
        Color rightButtonColor = GUI.color;
        rightButtonColor.a = throttleRightButtonAlpha;
        GUI.color = rightButtonColor;

        if (GUI.Button(new Rect(435f, 128f, 35f, 64f), string.Empty, rightBtnStyle))
        {
            // Clicks past the last page are ignored, just as the left arrow ignores clicks on page
            // 1.
            if (imgNo < 7) // total number of tutorial screens
            {
                imgNo++; // skip to next image
            }
        }

        Color leftButtonColor = GUI.color;
        leftButtonColor.a = throttleLeftButtonAlpha;
        GUI.color = leftButtonColor;

        if (GUI.Button(new Rect(14f, 128f, 35f, 64f), string.Empty, leftBtnStyle))
        {
            if (imgNo > 1)
            {
                imgNo--; // go back to previous image
            }
        }
    }

}
