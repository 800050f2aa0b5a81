/*
 * Loads the best-time text and hundredths count from PlayerPrefs at start, saving the default when
 * either key is missing, then redraws the label every frame.
 */
using UnityEngine;

[System.Serializable]
public class BestTimeScript : MonoBehaviour {
	public string bestTiming;
	public Color textOverrideColor = Color.red;
	/// <summary>
	/// Static, so every instance shares one value.
	/// </summary>
	[System.NonSerialized]
	public static int bestMilliSeconds;
	public void Start () {
		if( PlayerPrefs.HasKey("_kBestTimeString") && PlayerPrefs.HasKey("_kBestMilliSeconds") ){
			bestTiming= PlayerPrefs.GetString("_kBestTimeString");
			bestMilliSeconds = PlayerPrefs.GetInt("_kBestMilliSeconds");
		}
		else {
			bestTiming ="03:30:00";
			// Packs to 21000.
			bestMilliSeconds = mathUtil.min_sec_ms_TO_total_ms(3,30 ,0);
			PlayerPrefs.SetString("_kBestTimeString", bestTiming );
			PlayerPrefs.SetInt("_kBestMilliSeconds", bestMilliSeconds );
		}
	}
	
	public void Update () {
		guiText.text = "Best: " + bestTiming;
		guiText.material.color = textOverrideColor;
	}
}
