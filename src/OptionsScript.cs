/*
 * Draws the options screen over a full-screen background, with a layout made for 480 × 320 and
 * scaled to the real screen. The tab buttons choose one window: sounds, controls, or music (the
 * music tab is not offered on Android). Each window shows the current choice and writes it to
 * PlayerPrefs on every pass. Start loads every value from PlayerPrefs first, storing a default for
 * any key that is missing. Done hands control back to PauseMenuScript on _ScriptsObject, and
 * Update moves the tabs and the camera when _kiAdIsVisible is set.
 */
using UnityEngine;


public class OptionsScript :  MonoBehaviour{

	/// <summary>
	/// The two volume sliders run from 0 to 1; the motion-sensor sliders below run from 0.5 to 1.5.
	/// </summary>
	private float sfxPlayerSliderValue=0;

	private float musicVolumeSliderValue=0;
	
	private float motionSensor_steer_SliderValue=0;
	private float motionSensor_throttle_SliderValue=0;
	
	
	public Texture2D ttexture;
	public Texture2D onTexture;
	public Texture2D offTexture;
	public Texture2D steeringTexture;
	public Texture2D accelerometerTexture;
	public Texture2D stickTexture;
    public Texture2D paddleTexture;
    public Texture2D WaringTexture;
	
	/// <summary>
	/// An alpha of 0.4 dims an arrow that cannot move the choice any further in its direction.
	/// </summary>
	private float steerRightButtonAlpha = 1.0f;
	private float steerLeftButtonAlpha = 1.0f;
	
	private float throttleRightButtonAlpha= 1.0f;
	private float throttleLeftButtonAlpha= 1.0f;

	private float allSoundsLeftButtonAlpha= 1.0f;
	private float allSoundsRightButtonAlpha= 1.0f;
	
	/// <summary>
	/// Steering codes are 11 stick, 12 wheel and 13 accelerometer; throttle codes are 21 stick, 22
	/// paddle and 23 accelerometer. The sound and music choices use 0 for off and 1 for on.
	/// </summary>
	private int steerControl_int;
	private int throttleControl_int;
	private int allSoundsControl_int;
	
	private int musicControl_int;

	
	
	bool isAndroid=false;
	
	public GUIStyle customGuiStyle_sounds;
	public GUIStyle customGuiStyle_controls;
	public GUIStyle customGuiStyle_done;
	public GUIStyle customGuiStyle_ipod;

	public GUIStyle customGuiStyle_open;

	public GUIStyle rightBtnStyle;
	public GUIStyle leftBtnStyle;
	
	/// <summary>
	/// The tab buttons set exactly one of these; if several were true, OnGUI would show sounds
	/// first, then controls, then music.
	/// </summary>
	bool winSounds=false;
	bool winControls=false;
	bool winIpod=false;
	
	public GUIStyle GuiStyleWindow_sounds;
	public GUIStyle GuiStyleWindow_controls;
	public GUIStyle GuiStyleWindow_ipod;
	
	public GUISkin selected_GUISkin;
	public float heightscale=2.5f;

	/// <summary>
	/// Update sets this to 30 or 0, and theOptionsMenu subtracts it from the y of every tab button.
	/// </summary>
	private int iAD_height_gap = 0;
	
	public virtual void Start () {
		checkPlatform();

		// checkPlatform runs first so isAndroid is known before any drawing; no window is open
		// until a tab is pressed.
		GetDataFromPlayerPrefs();	
		winSounds=false;

		
	}
	
	public virtual void checkPlatform () {
		// The else belongs to the inner if, so when the key is missing isAndroid keeps its initial
		// false.
		if(PlayerPrefs.HasKey("_kIsPlayerAndroid"))
		if(PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
		isAndroid = true;
		else
		isAndroid = false;
	}
	
	
	public virtual void GetDataFromPlayerPrefs () {
		
		// Each key is read if present; otherwise the default is stored. The defaults are music
		// off, sounds on, music volume 0.6, effects volume 1, steering 12, throttle 22 and both
		// sensitivities 1. A stored code outside the known set is kept as it is, so its window
		// draws no picture and its arrows do nothing.
		if(PlayerPrefs.HasKey("_kIpodControlOption"))
			musicControl_int = PlayerPrefs.GetInt("_kIpodControlOption");
		else
		{
			musicControl_int = 0;
			PlayerPrefs.SetInt("_kIpodControlOption", 0);
		}
		
		
		if(PlayerPrefs.HasKey("_kAllSoundsOption"))
			allSoundsControl_int = PlayerPrefs.GetInt("_kAllSoundsOption");
		else
		{
			allSoundsControl_int = 1;
			PlayerPrefs.SetInt("_kAllSoundsOption", 1);
		}
		
		
		if(PlayerPrefs.HasKey("_kMusicVolume"))
			musicVolumeSliderValue = PlayerPrefs.GetFloat("_kMusicVolume");
		else
		{
			musicVolumeSliderValue = 0.6f;
			PlayerPrefs.SetFloat("_kMusicVolume", 0.6f);
		}
		
		
		
		if(PlayerPrefs.HasKey("_kSfxVolume"))
			sfxPlayerSliderValue = PlayerPrefs.GetFloat("_kSfxVolume");
		else
		{
			sfxPlayerSliderValue = 1;
			PlayerPrefs.SetFloat("_kSfxVolume", 1);
		}
		
		
		if(PlayerPrefs.HasKey("_kSteerOption"))
			steerControl_int = PlayerPrefs.GetInt("_kSteerOption");
		else
		{
			steerControl_int = 12;
			PlayerPrefs.SetInt("_kSteerOption", 12);
		}
		
		
		if(PlayerPrefs.HasKey("_kThrottleOption"))
			throttleControl_int = PlayerPrefs.GetInt("_kThrottleOption");
		else
		{
			throttleControl_int = 22;
			PlayerPrefs.SetInt("_kThrottleOption", 22);
		}
		
		
		if(PlayerPrefs.HasKey("_kMotionSensor_steerValue"))
			motionSensor_steer_SliderValue = PlayerPrefs.GetFloat("_kMotionSensor_steerValue");
		else
		{
			motionSensor_steer_SliderValue = 1;
			PlayerPrefs.SetFloat("_kMotionSensor_steerValue", 1);
		}
		
		
		if(PlayerPrefs.HasKey("_kMotionSensor_throttleValue"))
			motionSensor_throttle_SliderValue = PlayerPrefs.GetFloat("_kMotionSensor_throttleValue");
		else
		{
			motionSensor_throttle_SliderValue = 1;
			PlayerPrefs.SetFloat("_kMotionSensor_throttleValue", 1);
		}
		
	} 
	
	
	
	
	public virtual void theOptionsMenu() {
		
		// On Android only three tabs are drawn, spaced wider, and the music tab is left out.
		if(!isAndroid) {
			
			
			if(GUI.Button( new Rect(5,225-iAD_height_gap,115,135),string.Empty, customGuiStyle_sounds)) {
				winControls = false;
				winSounds=true;
				winIpod = false;
			}
			
			if(GUI.Button( new Rect(125,225-iAD_height_gap,115,135),string.Empty, customGuiStyle_controls)) {
				winSounds = false;
				winControls = true;
				winIpod = false;
			}
			
			if(GUI.Button( new Rect(245,225-iAD_height_gap,115,135),string.Empty, customGuiStyle_ipod)) {
				winSounds = false;
				winControls = false;
				winIpod = true;
			}
			
			// Done enables PauseMenuScript before disabling this script; both are looked up on
			// _ScriptsObject by name on each click.
			if(GUI.Button( new Rect(365,225-iAD_height_gap,115,135),string.Empty, customGuiStyle_done)) {
				GameObject.Find("_ScriptsObject").GetComponent<PauseMenuScript>().enabled = true;
				GameObject.Find("_ScriptsObject").GetComponent<OptionsScript>().enabled = false;
			}
		}
		
		else {
			
			
			if(GUI.Button( new Rect(40,225-iAD_height_gap,115,135),string.Empty, customGuiStyle_sounds)) {
				winControls=false;winSounds=true;
				winIpod = false;
			}
			
			if(GUI.Button(new Rect(180,225-iAD_height_gap,115,135),string.Empty, customGuiStyle_controls)){
				winSounds = false;winControls=true;
				winIpod = false;
			}
			
			if(GUI.Button( new Rect(330,225-iAD_height_gap,115,135),string.Empty, customGuiStyle_done)) {
				GameObject.Find("_ScriptsObject").GetComponent<PauseMenuScript>().enabled = true;
				GameObject.Find("_ScriptsObject").GetComponent<OptionsScript>().enabled = false;
			}
			
		}
		
	}
	
	public virtual void OnGUI(){	
		GUI.skin = selected_GUISkin;
		
		// background image
		GUI.DrawTexture (new Rect ( 0, 0, Screen.width, Screen.height), ttexture );
		
		
		//this is for adapting to resolution changes
		float rWidth = Screen.width / 480.0f;
		float rHeight = Screen.height / 320.0f;
		// On a 960 × 640 screen both factors are 2, so a button at (5, 225, 115, 135) covers (10,
		// 450, 230, 270) in pixels.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity,  new Vector3 (rWidth, rHeight, 1));
		
		theOptionsMenu();
		
		if(winSounds) {
			//Window #1 - SOUNDS
			GUI.Window(0, //this is the window ID
			           new Rect(80,20,320,220), // window rectangle
			           DoMyWindow, //this is the window function to make the window contents, defined below
			           string.Empty, //this is the text that goes in the title bar of the window
			           GuiStyleWindow_sounds); //custom style for window background
		}
		
		else if(winControls) {
			//Window #2 - CONTROLS
			GUI.Window(1, //this is the window ID
			           new Rect(80,20,320,220), // window rectangle
			           DoMyWindow, //this is the window function to make the window contents, defined below
			           string.Empty, //this is the text that goes in the title bar of the window
			           GuiStyleWindow_controls); //custom style for window background
		}
		
		else if(winIpod) {
			//Window #3 - iPod
			GUI.Window(2, //this is the window ID
			           new Rect(80,20,320,220), // window rectangle
			           DoMyWindow, //this is the window function to make the window contents, defined below
			           string.Empty, //this is the text that goes in the title bar of the window
			           GuiStyleWindow_ipod); //custom style for window background
		}
	}
	
	/// <summary>
	/// Runs as the contents of the open window, with coordinates inside that window.
	/// </summary>
	public virtual void DoMyWindow(int windowID) {
		
		if(windowID == 0) {
			
			// This runs on every pass, so the pref and AudioListener.pause follow
			// allSoundsControl_int from the next pass after a click.
			switch(allSoundsControl_int) {
			case 0:
				GUI.DrawTexture (new Rect ( 135, 33,65.3f, 64),  offTexture); 
				PlayerPrefs.SetInt("_kAllSoundsOption", 0);
				
				AudioListener.pause = true;
				break;
				
			case 1:
				GUI.DrawTexture (new Rect ( 135, 33,65.3f, 64),  onTexture); 
				PlayerPrefs.SetInt("_kAllSoundsOption", 1);
				
				AudioListener.pause = false;
				break;
			}
			
			
			
			
			
			if(allSoundsControl_int ==0) {
				allSoundsLeftButtonAlpha = 0.4f;
				allSoundsRightButtonAlpha = 1.0f; 
				
			}else if (allSoundsControl_int ==1) {
				allSoundsLeftButtonAlpha = 1.0f;
				allSoundsRightButtonAlpha = 0.4f;
				
			}
			
			
			
			
			
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, allSoundsRightButtonAlpha);
			// The right arrow acts only when sounds are off and the left only when they are on;
			// clicking a dimmed arrow changes nothing.
			if(GUI.Button( new Rect(230,33,50,64),string.Empty,rightBtnStyle) && (allSoundsControl_int == 0))
					allSoundsControl_int = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, allSoundsLeftButtonAlpha);
			if(GUI.Button( new Rect(40,33,50,64),string.Empty,leftBtnStyle) && (allSoundsControl_int == 1))
					allSoundsControl_int = 0;
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			
			
			// Slider values are written to the prefs on every pass, not only when they change.
			musicVolumeSliderValue = GUI.HorizontalSlider (new Rect (90, 135, 190, 40), musicVolumeSliderValue, 0.0f, 1.0f);
			PlayerPrefs.SetFloat("_kMusicVolume", musicVolumeSliderValue);
			
			sfxPlayerSliderValue = GUI.HorizontalSlider (new Rect (90, 180, 190, 40), sfxPlayerSliderValue, 0.0f, 1.0f);
			PlayerPrefs.SetFloat("_kSfxVolume", sfxPlayerSliderValue);
			
			
		}else if (windowID ==1) {
			//STEERING CONTROL
			
			switch(steerControl_int) {
				
			case 11:
				GUI.DrawTexture (new Rect ( 130, 33,65.3f, 64),  stickTexture); 
				PlayerPrefs.SetInt("_kSteerOption", 11);
				break;
				
			case 12:
				GUI.DrawTexture (new Rect ( 125, 29,85, 85),  steeringTexture);
				PlayerPrefs.SetInt("_kSteerOption", 12);
				break;
				
			case 13:
				GUI.DrawTexture (new Rect ( 130, 31,70, 70),  accelerometerTexture); 
				PlayerPrefs.SetInt("_kSteerOption", 13);
				break;
			}
			
			
			if(steerControl_int == 13){
			// The label shows the sensitivity as a percentage, so 1.25 reads "[Reset]  125%";
			// Reset sets it back to 1, and the slider below then draws with that value in the same
			// pass.
			if(GUI.Button(new Rect(115,33,95,20),"[Reset]  " +  (motionSensor_steer_SliderValue * 100).ToString("F0") + "%"))
				  	motionSensor_steer_SliderValue = 1;
				motionSensor_steer_SliderValue = GUI.HorizontalSlider (new Rect (95, 83, 130, 30), motionSensor_steer_SliderValue, 0.5f, 1.5f);
				PlayerPrefs.SetFloat("_kMotionSensor_steerValue",motionSensor_steer_SliderValue);
			}
				
			if(steerControl_int ==11) {
					steerLeftButtonAlpha = 0.4f;
					steerRightButtonAlpha = 1.0f; 
					
				}else if (steerControl_int ==12) {
					steerLeftButtonAlpha = 1.0f;
					steerRightButtonAlpha = 1.0f;
					
				}else if (steerControl_int == 13) {
					steerLeftButtonAlpha = 1.0f;
					steerRightButtonAlpha = 0.4f;
				}
			
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, steerRightButtonAlpha);
				// The right arrow steps 11 to 12 to 13 and stops at 13; the left arrow steps back
				// and stops at 11.
				if(GUI.Button( new Rect(230,33,50,64),string.Empty,rightBtnStyle)) {
					
				if(steerControl_int ==11) 
					steerControl_int = 12;
				else if (steerControl_int ==12)
					steerControl_int = 13;
				}
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, steerLeftButtonAlpha);
				if(GUI.Button( new Rect(40,33,50,64),string.Empty,leftBtnStyle)) {
					
					if(steerControl_int ==13) 
						steerControl_int = 12;
					else if (steerControl_int ==12)
						steerControl_int = 11;
					
				}
				
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			
			
			
			
			//THROTTLE CONTROL
			
			
			switch(throttleControl_int) {
				
			case 21:
				GUI.DrawTexture (new Rect ( 125, 130,65, 65),  stickTexture); 
				PlayerPrefs.SetInt("_kThrottleOption", 21);
				break;
				
			case 22:
				GUI.DrawTexture (new Rect (125,130,70,70),  paddleTexture);
				PlayerPrefs.SetInt("_kThrottleOption", 22);
				break;
				
			case 23:
				GUI.DrawTexture (new Rect ( 125, 130,70,70),  accelerometerTexture); 
				PlayerPrefs.SetInt("_kThrottleOption", 23);
				break;
				
				
			}
		
			
			// This works like the steering slider, but for throttle code 23 and its own pref key.
			if(throttleControl_int  == 23){
					if(GUI.Button(new Rect(115,137,95,20),"[Reset]  " + (motionSensor_throttle_SliderValue * 100).ToString("F0") + "%")) 
						motionSensor_throttle_SliderValue = 1;
					motionSensor_throttle_SliderValue = GUI.HorizontalSlider (new Rect (95, 185, 130, 30), motionSensor_throttle_SliderValue, 0.5f, 1.5f	);
					PlayerPrefs.SetFloat("_kMotionSensor_throttleValue",motionSensor_throttle_SliderValue);
			}
			
			
			if(throttleControl_int  ==21) {
					throttleLeftButtonAlpha = 0.4f;
					throttleRightButtonAlpha = 1.0f; 
					
				}else if (throttleControl_int  ==22) {
					throttleLeftButtonAlpha = 1.0f;
					throttleRightButtonAlpha = 1.0f;
					
				}else if (throttleControl_int  == 23) {
					throttleLeftButtonAlpha = 1.0f;
					throttleRightButtonAlpha = 0.4f;
				}
				
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, throttleRightButtonAlpha);
				// The right arrow steps 21 to 22 to 23 and the left arrow steps back, stopping at
				// either end.
				if(GUI.Button( new Rect (230,135,50,64),string.Empty,rightBtnStyle)) 	{
				if(throttleControl_int == 21) 
					throttleControl_int = 22;
				else if (throttleControl_int ==22)
					throttleControl_int = 23;
				}
				
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, throttleLeftButtonAlpha);
				if(GUI.Button( new Rect (40,135,50,64),string.Empty,leftBtnStyle)) {
					if(throttleControl_int ==23) 
						throttleControl_int = 22;
					else if (throttleControl_int ==22)
						throttleControl_int = 21;
				}
					
					
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
			
			
			
			
		}
		else if(windowID ==2) {
			
			
			// On Android this window shows only the warning texture.
			if(!isAndroid) {
				
				
				// On every pass, off pauses the player if it is playing, and on starts it with
				// repeat-all and no shuffle if it is stopped.
				switch(musicControl_int) {
					
				case 0:
					GUI.DrawTexture (new Rect ( 135, 33 ,65.3f, 64),  offTexture);	
					if(MediaPlayerBinding.isPlaying())
						MediaPlayerBinding.pause();
					break;
					
				case 1:
					GUI.DrawTexture (new Rect ( 135, 33,65.3f, 64),  onTexture); 
					if(!MediaPlayerBinding.isPlaying()) {
						MediaPlayerBinding.play();
						MediaPlayerBinding.setRepeatAndShuffle(MusicRepeatMode.RepeatAll, MusicShuffleMode.Off);
					}
					break;
					
				}
				
				
				// The music window reuses the all-sounds alpha fields for its own arrows.
				if(musicControl_int ==0) {
					allSoundsLeftButtonAlpha = 0.4f;
					allSoundsRightButtonAlpha = 1.0f; 
					
				}else if (musicControl_int ==1) {
					allSoundsLeftButtonAlpha = 1.0f;
					allSoundsRightButtonAlpha = 0.4f;
					
				}
				
				
				
				
				
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, allSoundsRightButtonAlpha);
				if(GUI.Button( new Rect(230,33,50,64),string.Empty,rightBtnStyle) && (musicControl_int == 0)) {
					musicControl_int = 1;
					PlayerPrefs.SetInt("_kIpodControlOption", 1);
					// Turning music on also sets the player's volume from the music slider.
					MediaPlayerBinding.setVolume(musicVolumeSliderValue);
					
				}
				
					
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, allSoundsLeftButtonAlpha);
				if(GUI.Button( new Rect(40,33,50,64),string.Empty,leftBtnStyle) && (musicControl_int == 1)) {
					musicControl_int = 0;
					PlayerPrefs.SetInt("_kIpodControlOption", 0);
				}
				
				// The picker, skip buttons and track label appear only while music is on; the
				// label reads "none" when there is no current track.
				if(musicControl_int ==1) {
				if(GUI.Button( new Rect(105,105,120,32),string.Empty, customGuiStyle_open) )
				{
					MediaPlayerBinding.showMediaPicker();
				}
				MediaPlayerTrack playingMusicTrack = MediaPlayerBinding.getCurrentTrack();
				
				if(GUI.Button(new Rect(220,160,30,30), string.Empty, rightBtnStyle)) {
					MediaPlayerBinding.skipToNextItem();
				}
				
				if(GUI.Button(new Rect(85,160,30,30), string.Empty, leftBtnStyle)) {
					MediaPlayerBinding.skipToPreviousItem();
				}
				
				if(playingMusicTrack == null)
					GUI.Label(new Rect(120,164,100,35),"none");
				else
				{
					GUI.Label(new Rect(120,164,100,35),playingMusicTrack.title.ToString());
				}
				
				}
				
			}
			
			
			else
				GUI.DrawTexture (new Rect (70,80,180,50),  WaringTexture); 
			
		}
	}
	
	public virtual void Update () {
			
		
		// Nothing changes until the key exists. Once it is 1, the tabs move up 30 units and the
		// main camera's viewport starts 0.08 up from the bottom; any other value restores the full
		// viewport.
		if(PlayerPrefs.HasKey("_kiAdIsVisible"))
		{
			
			Debug.Log("in has key");

			if(PlayerPrefs.GetInt("_kiAdIsVisible") == 1)
			{
				iAD_height_gap = 30;
				Camera.main.rect = new Rect(0,0.08f,1,1);
			}
			else
			{
				iAD_height_gap = 0;
				Camera.main.rect = new Rect(0,0,1,1);
			}
		}
	}
}
