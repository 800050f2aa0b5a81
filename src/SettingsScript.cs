/*
 * Settings screen for sound and control options, backed by PlayerPrefs. Start loads every setting
 * through GetDataFromPlayerPrefs, which writes a default for each missing key. OnGUI draws a
 * background and the three buttons of theOptionsMenu: two choose the sounds or the controls
 * window, drawn by DoMyWindow under window IDs 0 and 1, and the third hands the screen back to the
 * MainMenu component on "Main Camera". DoMyWindow saves each value to PlayerPrefs as it draws it,
 * so there is no separate save step. Update raises the button row and shrinks the camera viewport
 * when "_kiAdIsVisible" is 1.
 */
using UnityEngine;

public class SettingsScript : MonoBehaviour

{
	//settings value on back display
	public float sfxPlayerSliderValue;
	public float musicVolumeSliderValue;
	public float motionSensor_steer_SliderValue;
	public float motionSensor_throttle_SliderValue;
	
	//graphics textures
	public Texture2D ttexture;
	public Texture2D onTexture;
	public Texture2D offTexture;
	public Texture2D steeringTexture;
	public Texture2D accelerometerTexture;
	public Texture2D stickTexture;
	public Texture2D paddleTexture;
	/// <summary>
	/// Arrow alphas: 0.4 marks an arrow that cannot move its option further, 1.0 leaves it fully
	/// visible.
	/// </summary>
	private float steerRightButtonAlpha = 1.0f;
	private float steerLeftButtonAlpha = 1.0f;
	private float throttleRightButtonAlpha = 1.0f;
	private float throttleLeftButtonAlpha = 1.0f;
	private float allSoundsLeftButtonAlpha = 1.0f;
	private float allSoundsRightButtonAlpha = 1.0f;
	//variables for controller options
	private int steerControl_int;
	private int throttleControl_int;
	private int allSoundsControl_int;
	
	/// <summary>
	/// The menu buttons set one of these and clear the other, so at most one is true; with both
	/// false no window is drawn.
	/// </summary>
	private bool winSounds;
	private bool winControls;
	
	//styles for custom GUI components
	public GUIStyle customGuiStyle_sounds;
	public GUIStyle customGuiStyle_controls;
	public GUIStyle customGuiStyle_done;
	public GUIStyle rightBtnStyle;
	public GUIStyle leftBtnStyle;
	public GUIStyle GuiStyleWindow_sounds;
	public GUIStyle GuiStyleWindow_controls;
	/// <summary>
	/// OnGUI computes a local heightscale of its own, which hides this field inside that method.
	/// </summary>
	public float heightscale = 2.5f;
	public GUISkin selected_GUISkin;
	
	/// <summary>
	/// Amount in 480 by 320 GUI units by which the menu buttons are raised; Update sets it to 30 or
	/// 0.
	/// </summary>
	private int iAD_height_gap = 0;
	
	public void Start () {
		
                        // Values must be loaded here before the first OnGUI call, since DoMyWindow
                        // writes whatever it holds straight back to PlayerPrefs.
                        GetDataFromPlayerPrefs();
                        iAD_height_gap = 0;
                        winSounds = false;
                    }

        public void GetDataFromPlayerPrefs()
        {
            // Each key is read if present, otherwise its default is both used and written, so
            // later scenes find every key; on a first run music ends up at 0.6 and sfx at 1.0.
            if (PlayerPrefs.HasKey("_kAllSoundsOption"))
            {
                allSoundsControl_int = PlayerPrefs.GetInt("_kAllSoundsOption");
            }
            else
            {
                allSoundsControl_int = 1;
                PlayerPrefs.SetInt("_kAllSoundsOption", 1);
            }
            //all sounds volume (music, sfx)
            if(PlayerPrefs.HasKey("_kMusicVolume"))
                musicVolumeSliderValue = PlayerPrefs.GetFloat("_kMusicVolume");
            else
            {	
                // Once this has run, adjustBgMusic in the colour scene finds 0.6 here instead of
                // using its own fallback of 1.
                musicVolumeSliderValue = 0.6f;
                PlayerPrefs.SetFloat("_kMusicVolume", 0.6f);
            }
            if(PlayerPrefs.HasKey("_kSfxVolume"))
                sfxPlayerSliderValue = PlayerPrefs.GetFloat("_kSfxVolume");
            else
            {	
                sfxPlayerSliderValue = 1.0f;
                PlayerPrefs.SetFloat("_kSfxVolume", 1.0f);
            }
            
            //get steering option
            if (PlayerPrefs.HasKey("_kSteerOption"))
            {
                steerControl_int = PlayerPrefs.GetInt("_kSteerOption");
            }
            else
            {
                // 12 is the middle steering code, so both arrows start fully visible.
                steerControl_int = 12;//default is steering wheel!
                PlayerPrefs.SetInt("_kSteerOption", 12);
            }
            
            //get throttle option	
            if (PlayerPrefs.HasKey("_kThrottleOption"))
            {
                throttleControl_int = PlayerPrefs.GetInt("_kThrottleOption");
            }
            else
            {
                throttleControl_int = 22;//default is virtual paddle!
                PlayerPrefs.SetInt("_kThrottleOption", 22);
            }
            
            //get motionSensor 
            if(PlayerPrefs.HasKey("_kMotionSensor_steerValue"))
                motionSensor_steer_SliderValue = PlayerPrefs.GetFloat("_kMotionSensor_steerValue");
            else
            {
                motionSensor_steer_SliderValue = 1.0f;
                PlayerPrefs.SetFloat("_kMotionSensor_steerValue", 1.0f);
            }	
            
            if(PlayerPrefs.HasKey("_kMotionSensor_throttleValue"))
                motionSensor_throttle_SliderValue = PlayerPrefs.GetFloat("_kMotionSensor_throttleValue");
            else
            {
                motionSensor_throttle_SliderValue = 1.0f;
                PlayerPrefs.SetFloat("_kMotionSensor_throttleValue", 1.0f);
            }		
        }
	
	public void  theOptionsMenu (){
		//Settings Buttons		
		if (GUI.Button(new Rect(15,(225 - iAD_height_gap),135,135), "",customGuiStyle_sounds)) {
			winControls = false;
			winSounds= true;
		}
		if (GUI.Button(new Rect(170,(225 - iAD_height_gap),135,135), "",customGuiStyle_controls)) {
			winSounds = false;
			winControls = true;
		}
		if (GUI.Button(new Rect(330,(225 - iAD_height_gap),135,135), "",customGuiStyle_done)) {
			// Enabling MainMenu and disabling this component swaps which script draws the GUI from
			// the next frame on.
			GameObject.Find("Main Camera").GetComponent<MainMenu>().enabled = true;
			GameObject.Find("Main Camera").GetComponent<SettingsScript>().enabled = false;
		}
		
	}
	
        public void OnGUI() {
		
                        GUI.skin = selected_GUISkin;
		
		// Drawn before the matrix is set, so it uses raw screen pixels and fills the whole screen;
		// everything after uses the scaled 480 by 320 space.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),ttexture);		
                        float widthscale = Screen.width/480.0f;
                        float heightscale = Screen.height/320.0f;
		
                        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(widthscale, heightscale, 1.0f));
		
		//display option window
		theOptionsMenu();
		//display sound or control window
		
		if (winSounds)
		{
			// Both windows share DoMyWindow; the window ID chooses which branch draws.
			GUI.Window(0, new Rect(80,20,320,220),  DoMyWindow, "", GuiStyleWindow_sounds);
		}
		else if (winControls)
		{
			GUI.Window(1, new Rect(80,20,320,220),  DoMyWindow, "", GuiStyleWindow_controls);
		}
	}

        public void DoMyWindow(int windowID) {
            if (windowID == 0) {
			
			
                // AudioListener.volume mutes or restores all audio from the sound option on every
                // GUI event, and the option is saved again each time.
                switch (allSoundsControl_int) {
                    case 0: 
					GUI.DrawTexture(new Rect(135,33,65.3f,64), offTexture);
                        PlayerPrefs.SetInt("_kAllSoundsOption",0);
                        AudioListener.volume = 0.0f;
                        break;
                    case 1: 
					GUI.DrawTexture(new Rect(135,33,65.3f,64), onTexture);
                        PlayerPrefs.SetInt("_kAllSoundsOption",1);
                        AudioListener.volume = 1.0f;
                        break;
                    default:
                        break;
                    }
			
                if (allSoundsControl_int == 0)
				{
					allSoundsLeftButtonAlpha = 0.4f;
					allSoundsRightButtonAlpha = 1.0f;
				}
                else if(allSoundsControl_int == 1)
				{
					allSoundsLeftButtonAlpha = 1.0f;
					allSoundsRightButtonAlpha = 0.4f;
				}
			
			Color change_right_a = GUI.color;
			change_right_a.a = allSoundsRightButtonAlpha;
			GUI.color = change_right_a;
			// Right only switches sound on from 0, left only switches it off from 1; other clicks
			// do nothing.
			if(GUI.Button(new Rect(230,33,50,64),"",rightBtnStyle) && allSoundsControl_int == 0)
				allSoundsControl_int = 1;
			Color change_left_a = GUI.color;
			change_left_a.a = allSoundsLeftButtonAlpha;
			GUI.color = change_left_a;
			if(GUI.Button(new Rect(40,33,50,64),"",leftBtnStyle) && allSoundsControl_int == 1)
				allSoundsControl_int = 0;
			
			
			// Alpha goes back to 1 so the sliders below are not drawn faded like the last arrow.
			Color al = GUI.color;
			al.a = 1.0f;
			GUI.color = al;
			
                // Music volume is applied live to the "SceneAudio" source and saved; the sfx value
                // below is only saved.
                musicVolumeSliderValue = GUI.HorizontalSlider(new Rect(90,135,190,40), musicVolumeSliderValue, 0.0f, 1.0f);
                GameObject.Find("SceneAudio").GetComponent<AudioSource>().volume = musicVolumeSliderValue;	
                PlayerPrefs.SetFloat("_kMusicVolume",musicVolumeSliderValue);
			
                sfxPlayerSliderValue = GUI.HorizontalSlider(new Rect(90,180,190,40), sfxPlayerSliderValue, 0.0f, 1.0f);
                PlayerPrefs.SetFloat("_kSfxVolume",sfxPlayerSliderValue);
			
            } else if(windowID == 1) {
                //------------------------------
                //CONTROLS OPTIONS WINDOW HERE
                //------------------------------
                
                //steer options-----------------
                switch (steerControl_int) {
                    case 11:
					GUI.DrawTexture(new Rect(130,33,65.3f,64), stickTexture);
                        PlayerPrefs.SetInt("_kSteerOption",11);
                        break;
                    case 12:
					GUI.DrawTexture(new Rect(125,29,85,85), steeringTexture);
                        PlayerPrefs.SetInt("_kSteerOption",12);
                        break;
                    case 13: 
					GUI.DrawTexture(new Rect(130,31,70,70), accelerometerTexture);
                        PlayerPrefs.SetInt("_kSteerOption",13);
                        break;
                    default:
                        break;
                    }
                
			// For accelerometer steering a reset button shows the factor as a percent, e.g. 1.25
			// shows "[Reset]  125%", and resetting sets 1.0 before the slider draws, so the slider
			// shows the reset value at once.
			if(steerControl_int == 13)
			{
				string resetButton_text = "[Reset]  " + (motionSensor_steer_SliderValue*100).ToString("F0") + "%";
				if (GUI.Button(new Rect(115,33,95,20), resetButton_text)) {
					motionSensor_steer_SliderValue = 1.0f;
				}
				
				motionSensor_steer_SliderValue = GUI.HorizontalSlider(new Rect(95,83,130,30), motionSensor_steer_SliderValue, 0.5f, 1.5f);
				PlayerPrefs.SetFloat("_kMotionSensor_steerValue",motionSensor_steer_SliderValue);
			}
			
			
			// Code 11 dims the left arrow, 13 dims the right, 12 leaves both at full alpha.
			if (steerControl_int == 11)
			{
				steerLeftButtonAlpha = 0.4f;
				steerRightButtonAlpha = 1.0f;
			}
			if (steerControl_int == 12)
			{
				steerLeftButtonAlpha = 1.0f;
				steerRightButtonAlpha = 1.0f;
			}
			if (steerControl_int == 13)
			{
				steerLeftButtonAlpha = 1.0f;
				steerRightButtonAlpha = 0.4f;
			}
			
			Color change_right_a1 = GUI.color;
			change_right_a1.a = steerRightButtonAlpha;
			GUI.color = change_right_a1;
			// Right steps 11 to 12 to 13 and left steps back; a dimmed arrow can still be clicked,
			// but the if chain leaves the code unchanged at either end.
			if(GUI.Button(new Rect(230,33,50,64),"",rightBtnStyle))
			{
				if(steerControl_int == 11)
					steerControl_int = 12;
				else
					if(steerControl_int == 12)
					steerControl_int = 13;
			}
			Color change_left_a1 = GUI.color;
			change_left_a1.a = steerLeftButtonAlpha;
			GUI.color = change_left_a1;
			if(GUI.Button(new Rect(40,33,50,64),"",leftBtnStyle))
			{
				if(steerControl_int == 13)
					steerControl_int = 12;
				else
					if(steerControl_int == 12)
					steerControl_int = 11;
			}
			
			
			
			// Alpha is reset before the throttle row, which repeats the steering logic with codes
			// 21 to 23 lower in the window.
			Color al0 = GUI.color;
			al0.a = 1.0f;
			GUI.color = al0;
			
			//throttle options---------
                switch (throttleControl_int) {
                    case 21:
					GUI.DrawTexture(new Rect(125,130,65,65), stickTexture);
                        PlayerPrefs.SetInt("_kThrottleOption",21);
                        break;
                    case 22:
					GUI.DrawTexture(new Rect(125,130,70,70), paddleTexture);
                        PlayerPrefs.SetInt("_kThrottleOption",22);
                        break;
                    case 23: 
					GUI.DrawTexture(new Rect(125,130,70,70), accelerometerTexture);
                        PlayerPrefs.SetInt("_kThrottleOption",23);
                        break;
                    default:
                        break;
                    }
			// Same reset button and 0.5..1.5 slider as for steering, here for the accelerometer
			// throttle factor.
			if(throttleControl_int == 23)
			{
				string resetButton_text = "[Reset]  " + (motionSensor_throttle_SliderValue*100).ToString("F0") + "%";
				if (GUI.Button(new Rect(115,137,95,20), resetButton_text)) {
					motionSensor_throttle_SliderValue = 1.0f;
				}
				
				motionSensor_throttle_SliderValue = GUI.HorizontalSlider(new Rect(95,185,130,30), motionSensor_throttle_SliderValue, 0.5f, 1.5f);
				PlayerPrefs.SetFloat("_kMotionSensor_throttleValue",motionSensor_throttle_SliderValue);
			}
			
			if (throttleControl_int == 21)
			{
				throttleLeftButtonAlpha = 0.4f;
				throttleRightButtonAlpha = 1.0f;
			}
			if (throttleControl_int == 22)
			{
				throttleLeftButtonAlpha = 1.0f;
				throttleRightButtonAlpha = 1.0f;
			}
			if (throttleControl_int == 23)
			{
				throttleLeftButtonAlpha = 1.0f;
				throttleRightButtonAlpha = 0.4f;
			}
			
			
			Color change_right_a2 = GUI.color;
			change_right_a2.a = throttleRightButtonAlpha;
			GUI.color = change_right_a2;
			// Throttle arrows step 21 to 22 to 23 and back, ignoring clicks past either end.
			if(GUI.Button(new Rect(230,135,50,64),"",rightBtnStyle))
			{			
				if(throttleControl_int == 21)
					throttleControl_int = 22;
				else
					if(throttleControl_int == 22)
					throttleControl_int = 23;
			}
			Color change_left_a2 = GUI.color;
			change_left_a2.a = throttleLeftButtonAlpha;
			GUI.color = change_left_a2;
			if(GUI.Button(new Rect(40,135,50,64),"",leftBtnStyle))
			{			
				if(throttleControl_int == 23)
					throttleControl_int = 22;
				else
					if(throttleControl_int == 22)
					throttleControl_int = 21;
			}
			
			
			
			Color al1 = GUI.color;
			al1.a = 1.0f;
			GUI.color = al1;
        }

	
	}
	public void Update() {
                        // Nothing changes when the key is absent, so the gap and viewport keep
                        // their last values; with value 1 the viewport starts 8% up from the
                        // bottom.
                        if(PlayerPrefs.HasKey("_kiAdIsVisible"))
                        {
                            if(PlayerPrefs.GetInt("_kiAdIsVisible") ==1)
                            {
                                iAD_height_gap = 30;
                                Camera.main.rect = new Rect(0, 0.08f, 1, 1);
                            }
                            else
                            {
                                iAD_height_gap = 0;
                                Camera.main.rect = new Rect(0, 0, 1, 1); 
                            }
                        }
                    }
	
	
}
