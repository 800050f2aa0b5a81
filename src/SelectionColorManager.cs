/*
 * Lets the player pick a car body colour from four textures and saves the choice as an index under
 * "_kCarColor" in PlayerPrefs. Start resets that index to 0, applies the saved music volume and
 * moves the preview objects into place. OnGUI draws a window whose callback, DoMyWindow, puts the
 * texture for the current index on the object named "Body", and arrow buttons step the index
 * between 0 and 3. Back returns to the main menu scene; Done starts two timed coroutines that
 * clear the preview objects and then load the driving scene.
 */
using UnityEngine;
using System.Collections;

public class SelectionColorManager : MonoBehaviour
{
	
	public GameObject plane;
	public GameObject go;
	public Texture2D redTexture;
	public Texture2D blueTexture;
	public Texture2D greenTexture;
	public Texture2D yellowTexture;
	//Style custom Gui
	public GUIStyle customGuiStyleWindow;
	public GUIStyle customGuiStyleBackButton;
	public GUIStyle customGuiStyleDoneButton;
	public GUIStyle rightBtnStyle;
	public GUIStyle leftBtnStyle;
	public float tutorialLeftButtonAlpha;
	public float tutorialRightButtonAlpha;
	
	/// <summary>
	/// Colour index as mapped in DoMyWindow: 0 red, 1 blue, 2 green, 3 yellow; the arrow buttons
	/// keep it within 0..3.
	/// </summary>
	private int carColor_int;
	
	public void Start () {
		carColor_int = 0;
		// The stored choice is reset each time this scene starts, so a colour picked on an earlier
		// visit is not restored.
		PlayerPrefs.SetInt("_kCarColor",carColor_int);
		
                        adjustBgMusic();
                        // High priority gives background loading more time per frame, which speeds
                        // up the LoadLevelAsync calls made from this menu.
                        Application.backgroundLoadingPriority = ThreadPriority.High;
		//set select colour UI menu
		Vector3 pos = plane.transform.position;
		pos.x = 0.2f;
		plane.transform.position = pos;
	
		Vector3 pos0 = plane.transform.position;
		pos0.y = -1.4f;
		plane.transform.position = pos0;
		
                        // The axes are set one at a time; the net result puts go at (3.54, 3.709,
                        // -3.72), while plane keeps its z and moves to x 0.2, y -1.4.
                        Vector3 pos1 = go.transform.position;
                        pos1.x = 3.54f;
                        go.transform.position = pos1;
                    
                        Vector3 pos2 = go.transform.position;
                        pos2.y = 3.709f;
                        go.transform.position = pos2;
		
                        Vector3 pos3 = go.transform.position;
                        pos3.z = -3.72f;
                        go.transform.position = pos3;
                    }
	public void OnGUI () {
		
                        // GUI is laid out for a 480 by 320 screen and scaled by the matrix below;
                        // on a 960 by 640 screen both factors are 2, so the window at x 90, width
                        // 320 covers pixels 180 to 820.
                        float widthscale = Screen.width/480.0f;
                        float heightscale = Screen.height/320.0f;
		
                        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(widthscale, heightscale, 1.0f));
                        GUI.Window(0, new Rect(90,35,320,100), DoMyWindow, "", customGuiStyleWindow);
		if(GUI.Button(new Rect(16,16,55,70),"Back",customGuiStyleBackButton))
		{
			gameObject.GetComponent<SelectionColorManager>().enabled = false;
			Application.LoadLevelAsync("2_main_menu");
		}
		if(GUI.Button(new Rect(16,240,55,70),"Done",customGuiStyleDoneButton))
		{
			loadingAnimation();
		}
	}
	
	public void  DoMyWindow (int windowID) {
		if(windowID == 0)
		{
			//set up color manually
			GUI.Label(new Rect(143,35,48,24)," Color ");
			Color save_GUI_color = GUI.color;
			save_GUI_color.a = 1.0f;
			GUI.color = save_GUI_color;
			// Runs on every GUI event, so the texture and the saved preference are rewritten again
			// and again; an index changed by a click below shows on the next call.
			switch(carColor_int)
			{
			case 0: 
				GameObject.Find("Body").renderer.material.mainTexture = redTexture;
				PlayerPrefs.SetInt("_kCarColor",0);
				break;
			case 1: 
				GameObject.Find("Body").renderer.material.mainTexture = blueTexture;
				PlayerPrefs.SetInt("_kCarColor",1);
				break;
			case 2: 
				GameObject.Find("Body").renderer.material.mainTexture = greenTexture;
				PlayerPrefs.SetInt("_kCarColor",2);
				break;
			case 3: 
				GameObject.Find("Body").renderer.material.mainTexture = yellowTexture;
				PlayerPrefs.SetInt("_kCarColor",3);
				break;
			default:
				break;
			}
			
			// Dims the arrow that cannot move further: at index 0 the left arrow drops to alpha
			// 0.2, at 3 the right one does.
			if(carColor_int == 0)
			{
				tutorialLeftButtonAlpha = 0.2f;
				tutorialRightButtonAlpha = 1.0f;
			}
			else  
			{
				if(carColor_int == 3)
				{
					tutorialLeftButtonAlpha = 1.0f;
					tutorialRightButtonAlpha = 0.2f;
				}
				else
				{
					tutorialLeftButtonAlpha = 1.0f;
					tutorialRightButtonAlpha = 1.0f;
				}
			}
			
			Color change_right_a = GUI.color;
			change_right_a.a = tutorialRightButtonAlpha;
			GUI.color = change_right_a;
			// The bound check ignores clicks past the ends, so a right click at index 3 leaves it
			// at 3.
			if(GUI.Button(new Rect(210, 15, 50, 64),"",rightBtnStyle) && carColor_int < 3)
				carColor_int++;
			Color change_left_a = GUI.color;
			change_left_a.a = tutorialLeftButtonAlpha;
			GUI.color = change_left_a;
			if(GUI.Button(new Rect(70, 15, 50, 64),"",leftBtnStyle) && carColor_int > 0)
				carColor_int--;
			
		}
	}

        public void adjustBgMusic()
        {
            if (PlayerPrefs.HasKey("_kMusicVolume"))
                GameObject.Find("SceneAudio").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("_kMusicVolume");
            else
                GameObject.Find("SceneAudio").GetComponent<AudioSource>().volume = 1f;
        }

        public void loadingAnimation()
        {
            // Both coroutines start together on their own timers, 1 second for cleanup and 2 for
            // the load; they keep running after gotoLevel disables the component, since disabling
            // a behaviour does not stop its coroutines.
            StartCoroutine("gotoLevel");
            StartCoroutine(destroyObjects());
        }

        public IEnumerator gotoLevel()
        {
            gameObject.GetComponent<SelectionColorManager>().enabled = false;
            yield return new WaitForSeconds(2);
            
            Application.LoadLevelAsync("3_SAFE-DRIVE");
        }

        public IEnumerator destroyObjects()
        {
            yield return new WaitForSeconds(1);
            Destroy(GameObject.Find("catamount"));
            Destroy(GameObject.Find("Point light"));
            Destroy(GameObject.Find("Directional light"));
            Destroy(GameObject.Find("Spotlight"));
            Destroy(GameObject.Find("Plane"));

        }

}
