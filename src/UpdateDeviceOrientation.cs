/*
 * Sets frame rate and screen sleep at scene start, then each frame lifts the main camera's
 * viewport while a banner flag in PlayerPrefs is set, and either quits on Home or Escape when the
 * stored platform flag says Android, or follows the device between the two landscape orientations.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UpdateDeviceOrientation : MonoBehaviour
{
    private bool isAndroid;
    private int iAD_height_gap;
    public virtual IEnumerator Start() {
        System.GC.Collect();
        Application.targetFrameRate = 40;
        iAD_height_gap = 0;
        isAndroid = false;
        yield return null;
        checkPlatform();
        // Scenes above index 3 keep the screen awake (NeverSleep) only for one pair of stored
        // control options; every other case sets the timeout to 1.
        if (Application.loadedLevel > 3) {
            if (PlayerPrefs.GetInt("_kThrottleOption") == 23 && PlayerPrefs.GetInt("_kSteerOption") == 13)
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            else
                Screen.sleepTimeout = 1;
        } else
            Screen.sleepTimeout = 1;
    }
    public virtual void checkPlatform() {
        if (PlayerPrefs.HasKey("_kIsPlayerAndroid")) {
            if (PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
                isAndroid = true;
            else
                isAndroid = false;
        }
    }
    public virtual void Update() {
        var orientation = Input.deviceOrientation;
        if (PlayerPrefs.HasKey("_kiAdIsVisible")) {
            if (PlayerPrefs.GetInt("_kiAdIsVisible") == 1) {
                iAD_height_gap = 70;
                // The viewport starts 8% up from the bottom, which leaves a strip below the
                // rendered scene.
                Camera.main.rect = new Rect(0, 0.08f, 1, 1);
            } else {
                iAD_height_gap = 0;
                Camera.main.rect = new Rect(0, 0, 1, 1);
            }
        }
        if (isAndroid) {
            if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape))
                Application.Quit();
        } else if (orientation == DeviceOrientation.LandscapeLeft)
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        else if (orientation == DeviceOrientation.LandscapeRight)
            Screen.orientation = ScreenOrientation.LandscapeRight;
    }
}
