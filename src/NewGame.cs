/*
 * Runs the race-time loop: each frame it drives music playback from stored options on non-Android
 * devices and checks touches for the pause button. Pressing pause hands control to
 * PauseMenuScript, disables this component and the car, and sets time scale to 0, so this loop
 * stops until something enables it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NewGame : MonoBehaviour
{
    [System.NonSerialized]
    public static int PlayerCount;
    public object count;
    private bool isAndroid;
    private float heightscale;
    private float damage;
    private bool isPlayingAIMode;
    public NewGame() {
        heightscale = 2.5f;
    }

    public virtual void Awake() {
        System.GC.Collect();
        useGUILayout = false;
        // Scene indexes 5 and 6 count as AI mode, and in that mode the track timer text is never
        // looked up.
        if (Application.loadedLevel == 5 || Application.loadedLevel == 6)
            isPlayingAIMode = true;
        else
            isPlayingAIMode = false;
    }
    public virtual IEnumerator Start() {
        yield return null;
        isAndroid = false;
        checkPlatform();
        if (!isPlayingAIMode) {
            timeText = GameObject.Find("_TrackTimer").GetComponent<GUIText>();
            // Time attack (option 2) and countdown (option 1) each have their timer on _TrackTimer.
            timeText.GetComponent<TimerFunction1>().enabled = PlayerPrefs.GetInt("_kTimerOption") == 2;
            timeText.GetComponent<ReverseTimerScript1>().enabled = PlayerPrefs.GetInt("_kTimerOption") == 1;
        }
    }
    public virtual void checkPlatform() {
        if (PlayerPrefs.HasKey("_kIsPlayerAndroid")) {
            if (PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
                isAndroid = true;
            else
                isAndroid = false;
        }
    }
    private GUIText speedText;
    private GUIText timeText;
    private bool flag;
    public virtual void Update() {
        if (!isAndroid) {
            updateIPod();
            PauseMediaPlayerOnGameState();
        }
        checkPausePressed();
    }
    public virtual void PauseMediaPlayerOnGameState() {
        // This is a one-shot request: the flag is cleared before pausing, so the player is paused
        // once each time the flag is set to 1.
        if (PlayerPrefs.HasKey("_kShutDownIpodOnGameState")
        && PlayerPrefs.GetInt("_kShutDownIpodOnGameState") == 1) {
            PlayerPrefs.SetInt("_kShutDownIpodOnGameState", 0);
            if (!isAndroid && MediaPlayerBinding.isPlaying())
                MediaPlayerBinding.pause();
        }
    }
    public virtual void updateIPod() {
        if (PlayerPrefs.HasKey("_kIpodControlOption")) {
            // Option 1 keeps music playing, restarting it with repeat-all and no shuffle whenever
            // it has stopped; any other stored value pauses it.
            if (PlayerPrefs.GetInt("_kIpodControlOption") == 1) {
                if (!MediaPlayerBinding.isPlaying()) {
                    MediaPlayerBinding.play();
                    MediaPlayerBinding.setRepeatAndShuffle(MusicRepeatMode.RepeatAll, MusicShuffleMode.Off);
                }
            } else if (MediaPlayerBinding.isPlaying()) {
                MediaPlayerBinding.pause();
            }
        }
    }
    public virtual void checkPausePressed() {
        var touchCount = Input.touchCount;
        if (touchCount > 0) {
            Touch touch= new Touch();
            // The loop stops at the first touch on the pause texture, so any finger can press it.
            for (var i = 0; i < touchCount; i++) {
                touch = Input.GetTouch(i);
                if (GameObject.Find("Pause_Texture").GetComponent<GUITexture>().HitTest(touch.position))
                    break;
            }
            var pauseTouched = GameObject.Find("Pause_Texture").GetComponent<GUITexture>().HitTest(touch.position);
            if (pauseTouched) {
                GameObject.Find("_ScriptsObject").GetComponent<PauseMenuScript>().enabled = true;
                GameObject.Find("_ScriptsObject").GetComponent<NewGame>().enabled = false;
                GameObject.Find("Car").GetComponent<Car>().enabled = false;
                Screen.sleepTimeout = 1;
                // A zero time scale freezes time-based movement while the pause menu is up.
                Time.timeScale = 0;
            }
        }
    }
}
