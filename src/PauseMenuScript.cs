/*
 * Draws the pause screen: a full-screen background and resume, options and exit image buttons
 * placed on a 480 by 320 grid that OnGUI scales to the screen. Resume and options re-enable
 * components on named objects and then disable this one. Exit restores Time.timeScale and loads
 * level 3.
 */
using UnityEngine;
using System.Collections;

public class PauseMenuScript : MonoBehaviour {
	
	
	public Texture2D ttexture;
	
	
	public GUIStyle customGuiStyle_resume;
	public GUIStyle customGuiStyle_options;
	public GUIStyle customGuiStyle_exit;

	
	bool isAndroid=false;
	
	public virtual void Start () {
		checkPlatform();
	}
	
	public virtual void checkPlatform () {
		// isAndroid becomes true only when the key exists and holds 1; a missing key leaves it at
		// its false default.
		if(PlayerPrefs.HasKey("_kIsPlayerAndroid"))
			if(PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
			isAndroid = true;
		else
			isAndroid = false;
	}
	
	
	/// <summary>
	/// The buttons are handled before any yield, so they run inside the OnGUI call that started the
	/// coroutine; only the exit branches ever yield.
	/// </summary>
	public virtual IEnumerator  thePauseMenu() {
		if(isAndroid) {
			int addX = 300;
			if(GUI.Button( new Rect (20+(addX),40,135,135),string.Empty, customGuiStyle_resume))
			{
				Time.timeScale = 1;
				// Only this exact pair of stored values keeps the screen awake; any other pair,
				// including missing keys that read as 0, sets the timeout to 1.
				if(PlayerPrefs.GetInt("_kThrottleOption") == 23 && PlayerPrefs.GetInt("_kSteerOption") == 13)
					Screen.sleepTimeout = SleepTimeout.NeverSleep;
				else
					Screen.sleepTimeout = 1;
				
				GameObject.Find("_ScriptsObject").GetComponent<NewGame>().enabled = true;
				GameObject.Find("Car").GetComponent<Car>().enabled = true;
				GameObject.Find("_ScriptsObject").GetComponent<PauseMenuScript>().enabled = false;
			}
			
			if(GUI.Button( new Rect (20+(addX),110,135,135),string.Empty, customGuiStyle_options))
			{
				GameObject.Find("_ScriptsObject").GetComponent<OptionsScript>().enabled = true;
				GameObject.Find("_ScriptsObject").GetComponent<PauseMenuScript>().enabled = false;
			}
			
			if(GUI.Button( new Rect (20+(addX),190,135,135),string.Empty, customGuiStyle_exit))
			{
				Time.timeScale = 1;
				Application.LoadLevel(3);
				yield return new WaitForSeconds(1);
			}
		}
		else {
			
			if(GUI.Button( new Rect (20,40,135,135),string.Empty, customGuiStyle_resume))
			{
				Time.timeScale = 1;
				if(PlayerPrefs.GetInt("_kThrottleOption") == 23 && PlayerPrefs.GetInt("_kSteerOption") == 13)
					Screen.sleepTimeout = SleepTimeout.NeverSleep;
				else
					Screen.sleepTimeout = 1;
				
				GameObject.Find("_ScriptsObject").GetComponent<NewGame>().enabled = true;
				GameObject.Find("Car").GetComponent<Car>().enabled = true;
				GameObject.Find("_ScriptsObject").GetComponent<PauseMenuScript>().enabled = false;
			}
			
			if(GUI.Button( new Rect (20,110,135,135),string.Empty, customGuiStyle_options))
			{
				GameObject.Find("_ScriptsObject").GetComponent<OptionsScript>().enabled = true;
				GameObject.Find("_ScriptsObject").GetComponent<PauseMenuScript>().enabled = false;
			}
			
			if(GUI.Button( new Rect (20,190,135,135),string.Empty, customGuiStyle_exit))
			{
				Time.timeScale = 1;
				MediaPlayerBinding.pause();
				Application.LoadLevel(3);
				yield return new WaitForSeconds(1);
			}
 		
		
		}
		
	}
	
	public virtual void OnGUI() {
		//background image
		GUI.DrawTexture (new Rect ( 0, 0, Screen.width, Screen.height), ttexture );
		
		
		//this is for adapting to resolution changes
		float rWidth = Screen.width / 480.0f;
		float rHeight = Screen.height / 320.0f;
		// Set after the background is drawn, so only the buttons are scaled: on a 960 by 640
		// screen rWidth and rHeight are 2, and a button at (20, 40, 135, 135) covers (40, 80, 270,
		// 270).
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity,  new Vector3 (rWidth, rHeight, 1));
		
		
		//Menu
		StartCoroutine (thePauseMenu());	
	}
}
