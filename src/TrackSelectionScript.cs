/*
 * Drives a menu that walks the player through choosing a timer mode, a lap count and a car colour,
 * saving each choice to PlayerPrefs while it is displayed. The four win flags act as a state
 * machine: OnGUI draws whichever window is flagged, and DoMyWindow renders that window's contents
 * and moves between states. OnGUI's back button steps back a state or hands control to MainMenu.
 * Timer option 0 goes timer, laps, colour; options 1 and 2 skip the lap step. The Done button on
 * the colour window shows the loading screen, removes menu scene objects and starts the coroutine
 * that loads the race scene.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class TrackSelectionScript : MonoBehaviour
{
	public Texture2D blue_Texture;
	public Texture2D yellow_Texture;
	public Texture2D cryan_Texture;
	public Texture2D pink_Texture;
	public Texture2D silver_Texture;
	public Texture2D black_Texture;
	public GUIStyle customGuiStyleWindow_mode;
	public GUIStyle customGuiStyleWindow_lap;
	public GUIStyle customGuiStyleWindow_color;
	public GUIStyle customGuiStyleBackButton;
	public GUIStyle rightBtnStyle;
	public GUIStyle leftBtnStyle;
	public GUIStyle customGuiStyleDoneButton;
	public Texture2D timer1;
	public Texture2D timer2;
	public Texture2D raceMode_tex2D;
	/// <summary>
	/// Set while the timer window shows option 1 or 2; it decides whether both the forward and the
	/// back path pass through the lap window.
	/// </summary>
	private bool skipLapSelection;
	public Texture2D lap1_Tex2D;
	public Texture2D lap2_Tex2D;
	public Texture2D lap3_Tex2D;
	private int trackControl_int;
	private int timerControl_int;
	private int lapControl_int;
	private int carColor_int;
	/// <summary>
	/// After Start and after every transition in this class exactly one of these flags is true.
	/// </summary>
	private bool winTrack;
	private bool winTimer;
	private bool winLap;
	private bool winColor;
	private bool isAndroid;
	/// <summary>
	/// Alpha applied to the right and left arrow buttons: 0.4 dims an arrow at the end of its range
	/// where it can go no further, and 1.0 leaves it opaque.
	/// </summary>
	private float tutorialRightButtonAlpha;
	private float tutorialLeftButtonAlpha;

    public TrackSelectionScript()
    {
        // One is the lowest lap count the lap window allows; Start sets it again.
        lapControl_int = 1;
    }

    public virtual void Start()
    {
        winTrack = false;
        winTimer = true;
        winLap = false;
        winColor = false;
        isAndroid = false;
        // checkPlatform only writes isAndroid when the key exists, so the false above stays
        // otherwise.
        checkPlatform();
        // Colour resets to index 1 each time the menu starts and is stored at once, so the saved
        // value is valid even if the colour window never draws.
        carColor_int = 1;
        PlayerPrefs.SetInt("_kCarColor", carColor_int);

        // The timer choice is remembered across sessions; a missing key defaults to option 0 and
        // is written back.
        if (PlayerPrefs.HasKey("_kTimerOption"))
            timerControl_int = PlayerPrefs.GetInt("_kTimerOption");
        else {
            timerControl_int = 0;
            PlayerPrefs.SetInt("_kTimerOption", 0);
        }

        // Unlike the timer choice, the lap count is not restored and restarts at one.
        lapControl_int = 1;
        PlayerPrefs.SetInt("_kNumberOfLaps", 1);
    }

    public virtual void checkPlatform()
    {
        if (PlayerPrefs.HasKey("_kIsPlayerAndroid"))
            if (PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
                isAndroid = true;
            else
                isAndroid = false;
    }

    public virtual void OnGUI()
    {
		// Scales the GUI matrix so every rectangle below is laid out on a 480 by 320 virtual
		// screen; on a 960 by 640 screen both factors are 2 and a 52-unit button covers 104
		// pixels.
		float aspectX = Screen.width / 480f;
		float aspectY = Screen.height / 320f;
 		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (aspectX, aspectY, 1));  
 
        // Window IDs 0 to 3 select the matching branch in DoMyWindow.
        if (winTrack)
            GUI.Window(0, new Rect(67, 35, 320, 270), DoMyWindow, string.Empty, customGuiStyleWindow_mode);

        if (winTimer)
            GUI.Window(1, new Rect(67, 20, 350, 230), DoMyWindow, string.Empty, customGuiStyleWindow_mode);

        if (winLap)
            GUI.Window(2, new Rect(67, 20, 350, 230), DoMyWindow, string.Empty, customGuiStyleWindow_lap);

        if (winColor)
        {
            GUI.Window(3, new Rect(67, 20, 350, 230), DoMyWindow, string.Empty, customGuiStyleWindow_color);

            // The Done button is drawn only alongside the colour window, the last step of the
            // flow.
            if (GUI.Button(new Rect(425, 16, 52, 52), string.Empty, customGuiStyleDoneButton))
                loadingAnimation();
        }

        // Back from the timer window leaves this menu, re-showing the main menu images and
        // swapping which of MainMenu and this component is enabled. From laps it returns to timer,
        // and from colour it returns to laps, or to timer when lap selection was skipped.
        if (GUI.Button(new Rect(6, 16, 52, 52), string.Empty, customGuiStyleBackButton))
        {
            if (winTimer)
            {
                MainMenu.isAnimate = false;
				(GameObject.Find("NewGameImage").GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;
				(GameObject.Find ("AboutImage").GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;
				(GameObject.Find ("OptionsImage").GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;
				(GameObject.Find ("Advert_GUITexture").GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;
                gameObject.GetComponent<MainMenu>().enabled = true;
                // Disabling stops OnGUI, so the menu vanishes while the flags keep their values;
                // winTimer stays true for the next time this component is enabled.
                gameObject.GetComponent<TrackSelectionScript>().enabled = false;
            }
            else if (winLap)
            {
                winLap = false;
                winTrack = false;
                winColor = false;
                winTimer = true;
            }
            else if (winColor)
            {
                winColor = false;
                winTrack = false;

                if (skipLapSelection)
                {
                    winLap = false;
                    winTimer = true;
                }
                else
                {
                    winTimer = false;
                    winLap = true;
                }
            }
        }
    }

    /// <summary>
    /// Draws the window whose ID is passed, in coordinates relative to that window. Each branch
    /// resets GUI alpha to 1 and draws the current choice, saving it to PlayerPrefs. It then dims
    /// the arrow at the end of the range, handles both arrows and handles the large transparent
    /// button over the picture that confirms and moves on.
    /// </summary>
    public virtual void DoMyWindow(int windowID)
    {
        if (windowID == 0)
        {
            GUI.Label(new Rect(105, 35, 200, 25), " SELECT TRACK ");

			Color newColor = GUI.color;
			newColor.a = 1.0f;
			GUI.color = newColor; 
            // Saving runs on every GUI pass, not just on a change, so the stored value matches
            // trackControl_int whenever this window shows.
            switch (trackControl_int)
            {
			case 0: 
				PlayerPrefs.SetInt("_kTrackOption", 0);
				break;

			case 1: 
				PlayerPrefs.SetInt("_kTrackOption", 1);
				break;
			}
            if (trackControl_int == 0)
            {
                tutorialLeftButtonAlpha = 0.4f;
                tutorialRightButtonAlpha = 0.4f;
            }
            else if (trackControl_int == 1)
            {
                tutorialLeftButtonAlpha = 0.4f;
                tutorialRightButtonAlpha = 0.4f;
            }

            Color newcolor1 = GUI.color;
            newcolor1.a = tutorialRightButtonAlpha;
            GUI.color = newcolor1;

				if (GUI.Button(new Rect(235, 15, 50, 64), string.Empty, rightBtnStyle))
				{
				}
           
            Color newcolor0 = GUI.color;
            newcolor0.a = tutorialLeftButtonAlpha;
            GUI.color = newcolor0;

            if (GUI.Button(new Rect(30, 15, 50, 64), string.Empty, leftBtnStyle))
            {
            }           
           
            // The invisible button covering the picture area confirms the choice and moves on to
            // the timer window.
            if (GUI.Button(new Rect(15, 85, 290, 160), string.Empty, GUIStyle.none))
            {
                winTrack = false;
                winColor = false;
                winLap = false;
                winTimer = true;
            }
        }
        else if (windowID == 1)
        {
            Color newColor = GUI.color;
            newColor.a = 1.0f;
            GUI.color = newColor;

            // Because this runs every pass, skipLapSelection always reflects the option currently
            // shown: options 1 and 2 set it, option 0 clears it.
            switch (timerControl_int)
            {
                case 1:
                    GUI.DrawTexture(new Rect(97, 73, 150, 150), timer1);
                    skipLapSelection = true;
                    PlayerPrefs.SetInt("_kTimerOption", 1);
                    break;

                case 2:
                    GUI.DrawTexture(new Rect(55, 20, 230, 230), timer2);
                    skipLapSelection = true;
                    PlayerPrefs.SetInt("_kTimerOption", 2);
                    break;

                case 0:
                    GUI.DrawTexture(new Rect(55, 90, 230, 85), raceMode_tex2D);
                    skipLapSelection = false;
                    PlayerPrefs.SetInt("_kTimerOption", 0);
                    break;
            }

            // At option 0 the left arrow is dimmed, at 2 the right one, and at 1 both stay opaque.
            if (timerControl_int == 0)
            {
                tutorialLeftButtonAlpha = 0.4f;
                tutorialRightButtonAlpha = 1.0f;
            }
            else if (timerControl_int == 2)
            {
                tutorialLeftButtonAlpha = 1.0f;
                tutorialRightButtonAlpha = 0.4f;
            }
            else {
                tutorialLeftButtonAlpha = 1.0f;
                tutorialRightButtonAlpha = 1.0f;
            }

            // GUI.color carries over to later calls, so the alpha has to be set just before each
            // arrow is drawn.
            Color newcolor1 = GUI.color;
            newcolor1.a = tutorialRightButtonAlpha;
            GUI.color = newcolor1;

            // Presses are clamped to 0 to 2, so a right press at 2 or a left press at 0 changes
            // nothing.
            if (GUI.Button(new Rect(265, 16, 50, 64), string.Empty, rightBtnStyle))
                if (timerControl_int < 2)
                    timerControl_int++;

            Color newcolor0 = GUI.color;
            newcolor0.a = tutorialLeftButtonAlpha;
            GUI.color = newcolor0;

            if (GUI.Button(new Rect(30, 15, 50, 64), string.Empty, leftBtnStyle))
                if (timerControl_int > 0)
                    timerControl_int--;

            // On confirm, option 0 continues to the lap window and options 1 and 2 go straight to
            // the colour window.
            if (GUI.Button(new Rect(15, 85, 290, 160), string.Empty, GUIStyle.none))
            {
                winTimer = false;
                winTrack = false;
                
                if (!skipLapSelection)
                {
                    winColor = false;
                    winLap = true;
                }
                else
                {
                    winLap = false;
                    winColor = true;
                }
            }
        }
        else if (windowID == 2)
        {

            Color newColor = GUI.color;
            newColor.a = 1.0f;
            GUI.color = newColor; 

            // Lap count ranges from 1 to 3; at 2, for example, the lap2 picture is drawn and 2 is
            // stored under _kNumberOfLaps.
            switch (lapControl_int)
            {
                case 1:
                    GUI.DrawTexture(new Rect(120, 80, 110, 110), lap1_Tex2D);
                    PlayerPrefs.SetInt("_kNumberOfLaps", 1);
                    break;

                case 2:
                    GUI.DrawTexture(new Rect(120, 80, 110, 110), lap2_Tex2D);
                    PlayerPrefs.SetInt("_kNumberOfLaps", 2);
                    break;

                case 3:
                    GUI.DrawTexture(new Rect(120, 80, 110, 110), lap3_Tex2D);
                    PlayerPrefs.SetInt("_kNumberOfLaps", 3);
                    break;
            }

            if (lapControl_int == 1)
            {
                tutorialLeftButtonAlpha = 0.4f;
                tutorialRightButtonAlpha = 1.0f;
            }
            else if (lapControl_int == 3)
            {
                tutorialLeftButtonAlpha = 1.0f;
                tutorialRightButtonAlpha = 0.4f;
            }
            else {
                tutorialLeftButtonAlpha = 1.0f;
                tutorialRightButtonAlpha = 1.0f;
            }

            Color newcolor1 = GUI.color;
            newcolor1.a = tutorialRightButtonAlpha;
            GUI.color = newcolor1;

            if (GUI.Button(new Rect(265, 16, 50, 64), string.Empty, rightBtnStyle))
                if (lapControl_int < 3)
                    lapControl_int++;

            Color newcolor0 = GUI.color;
            newcolor0.a = tutorialLeftButtonAlpha;
            GUI.color = newcolor0;

            if (GUI.Button(new Rect(30, 15, 50, 64), string.Empty, leftBtnStyle))
                if (lapControl_int > 1)
                    lapControl_int--;

            // Confirming the lap count always moves on to the colour window.
            if (GUI.Button(new Rect(15, 85, 290, 160), string.Empty, GUIStyle.none))
            {
                winLap = false;
                winTrack = false;
                winTimer = false;
                winColor = true;
            }
        }
        else if (windowID == 3)
        {

            Color newColor = GUI.color;
            newColor.a = 1.0f;
            GUI.color = newColor; 

            // Indexes 1 to 6 map to blue, black, yellow, silver, cryan and pink body textures. The
            // texture goes onto the first material of the object named Body on each pass, so after
            // an arrow press the preview changes on the next pass.
            switch (carColor_int)
            {
			    case 1:
				    GameObject.Find("Body").renderer.materials[0].mainTexture = blue_Texture;
                    PlayerPrefs.SetInt("_kCarColor", 1);
				    break;

			    case 2:
				    GameObject.Find("Body").renderer.materials[0].mainTexture = black_Texture;
                    PlayerPrefs.SetInt("_kCarColor", 2);
				    break;

			    case 3:
				    GameObject.Find("Body").renderer.materials[0].mainTexture = yellow_Texture;
                    PlayerPrefs.SetInt("_kCarColor", 3);
				    break;

			    case 4:
				    GameObject.Find("Body").renderer.materials[0].mainTexture = silver_Texture;
                    PlayerPrefs.SetInt("_kCarColor", 4);
				    break;

			    case 5:
				    GameObject.Find("Body").renderer.materials[0].mainTexture = cryan_Texture;
                    PlayerPrefs.SetInt("_kCarColor", 5);
				    break;

			    case 6:
				    GameObject.Find("Body").renderer.materials[0].mainTexture = pink_Texture;
                    PlayerPrefs.SetInt("_kCarColor", 6);
				    break;
            }

            if (carColor_int == 1)
            {
                tutorialLeftButtonAlpha = 0.4f;
                tutorialRightButtonAlpha = 1.0f;
            }
            else if (carColor_int == 6)
            {
                tutorialLeftButtonAlpha = 1.0f;
                tutorialRightButtonAlpha = 0.4f;
            }
            else {
                tutorialLeftButtonAlpha = 1.0f;
                tutorialRightButtonAlpha = 1.0f;
            }

            Color newcolor1 = GUI.color;
            newcolor1.a = tutorialRightButtonAlpha;
            GUI.color = newcolor1;

            // Clamped to 1 to 6; this window has no confirm button of its own, so the Done button
            // drawn in OnGUI ends the flow.
            if (GUI.Button(new Rect(265, 16, 50, 64), string.Empty, rightBtnStyle))
                if (carColor_int < 6)
                    carColor_int++;

            Color newcolor0 = GUI.color;
            newcolor0.a = tutorialLeftButtonAlpha;
            GUI.color = newcolor0;

            if (GUI.Button(new Rect(30, 15, 50, 64), string.Empty, leftBtnStyle))
                if (carColor_int > 1)
                    carColor_int--;
        }
    }

    /// <summary>
    /// Order matters: the loading screen is shown first, the menu scene objects are cleared, and
    /// only then does the scene load start.
    /// </summary>
    public virtual void loadingAnimation()
    {
        GameObject goLoadingScreenImage = GameObject.Find("LoadingScreen");
        (goLoadingScreenImage.GetComponent(typeof(GUITexture)) as GUITexture).enabled = true;

        destroyObjects();

        StartCoroutine(gotoLevel());
    }

    public virtual IEnumerator gotoLevel()
    {
        // Disabling stops OnGUI so the menu stops drawing, while this coroutine keeps running
        // because the GameObject stays active.
        gameObject.GetComponent<TrackSelectionScript>().enabled = false;
        // Timer option 0 loads one scene; options 1 and 2 share the other.
        if (timerControl_int == 0)
        {
            // A garbage collection and a one-frame yield come before the asynchronous load is
            // requested.
            System.GC.Collect();  
            yield return null;
            Application.LoadLevelAsync("6_RG2_AI_LowCPU");
            System.GC.Collect();            
            yield return new WaitForSeconds(4.5f);
        }
        else
        {
            System.GC.Collect();
            yield return null;
            Debug.Log("====> Loading - 4_RG2");            
            Application.LoadLevelAsync("4_RG2");
            yield return new WaitForSeconds(2f);
            System.GC.Collect(); 
            yield return new WaitForSeconds(3.2f);
        }
    }

    public virtual void destroyObjects()
    {
        // Objects are looked up by name; the lights, the models and the plane are removed, while
        // SceneAudio is marked to survive the coming scene load.
        UnityEngine.Object.Destroy(GameObject.Find("catamount"));
        UnityEngine.Object.Destroy(GameObject.Find("Point light"));
        UnityEngine.Object.Destroy(GameObject.Find("Directional light"));
        UnityEngine.Object.Destroy(GameObject.Find("Spotlight"));
        UnityEngine.Object.Destroy(GameObject.Find("Plane"));
        UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("SceneAudio"));
    }
}
