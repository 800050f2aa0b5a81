/*
 * Reads the stored all-sounds option at start, writing 1 (on) when it is missing, and sets the
 * global listener volume to 0 for a stored 0 and to 1 for any other value.
 */
using UnityEngine;

[System.Serializable]
public class cameraListener : MonoBehaviour
{
    private int allSoundsControl_int;

    public virtual void Start() {
        checkSounds();
    }
    public virtual void checkSounds() {
        if (PlayerPrefs.HasKey("_kAllSoundsOption")) {
            allSoundsControl_int = PlayerPrefs.GetInt("_kAllSoundsOption");
        } else {
            allSoundsControl_int = 1;
            PlayerPrefs.SetInt("_kAllSoundsOption", 1);
        }
        if (allSoundsControl_int == 0)
            AudioListener.volume = 0;
        else
            AudioListener.volume = 1;
    }
}
