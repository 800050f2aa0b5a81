/*
 * Runs the main menu as a layer of transparent OnGUI buttons, placed relative to screen size over
 * the menu textures. Each main button hands control to another component on the same object by
 * enabling it and disabling this one. Start waits one frame, then sets the music volume from
 * PlayerPrefs and marks the textures as shown, which the three main buttons require.
 */
using UnityEngine;
using System.Collections;

using System;
using Boo.Lang;

/// <summary>
///   All major functionality of the main menu are handled on this script
/// </summary>
[Serializable]
public class MainMenu : MonoBehaviour
{	
	//for showing plane
    public GameObject plane;
	public GameObject go;	
	
	public GameObject moreAppsByDormetorTexture, newgameTexture, optionTexture,aboutTexture, loadingTexture;
	float sh, sw;	
	bool isTextureShown=false;
	public static bool isAnimate = false;
	
    public virtual IEnumerator Start () 
	{
        yield return null;
        
        isAnimate = false;

        adjustBgMusic();
		Application.backgroundLoadingPriority = ThreadPriority.High;
		sh = Screen.height;
		sw = Screen.width;		
		isTextureShown = true;		
		((GUITexture)moreAppsByDormetorTexture.GetComponent(typeof(GUITexture))).enabled = true;
		
    }
	
    public virtual void OnGUI()
	{		
		sh = Screen.height;
		sw = Screen.width;		
		// Button sizes depend only on screen height: on a 1080-pixel screen each is 432×135, at y
		// ≈ 284, 529 and 761.
		if (GUI.Button(new Rect(sw/15, sh/3.8f, sh/2.5f, sh/8),string.Empty, GUIStyle.none) && isTextureShown == true)
		{		
			hideTexture();				
		}
		if (GUI.Button(new Rect(sw/15, sh/2.04f, sh/2.5f, sh/8),string.Empty, GUIStyle.none) && isTextureShown == true)
		{			
			gameObject.GetComponent<SettingsScript>().enabled = true;			
			gameObject.GetComponent<MainMenu>().enabled = false;
		}			
		if(GUI.Button(new Rect(sw/15, sh/1.42f, sh/2.5f,sh/8),string.Empty, GUIStyle.none) && isTextureShown == true)
		{			
			StartCoroutine(hideAbout());
		}	
		// isAnimate is static and reset in Start, so animateStart runs once per Start and reopens
		// the buttons.
		if (isAnimate == false)
		{
			animateStart();
		}	
		// This button is not gated by isTextureShown.
		if (GUI.Button(new Rect(sw/1.25f, sh/1.16f, sh/2.5f, sh/8) ,string.Empty, GUIStyle.none) )
		{			
			Application.OpenURL("http://www.gamestudio.example");
		}
    }

    public virtual void adjustBgMusic()
    {
        if (PlayerPrefs.HasKey("_kMusicVolume"))
            GameObject.Find("SceneAudio").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("_kMusicVolume");            
        else
            GameObject.Find("SceneAudio").GetComponent<AudioSource>().volume = 1;            
    }

	public virtual IEnumerator hideAbout()
	{		
		// Toggling isTextureShown disables the main buttons during the 0.8-second wait before
		// switching to TutorialScript.
		isTextureShown = !isTextureShown;
		yield return new WaitForSeconds(0.8f);
		gameObject.GetComponent<TutorialScript>().enabled = true;		
		gameObject.GetComponent<MainMenu>().enabled = false;	
	}
	
	public virtual void hideTexture()
	{
		((GUITexture)newgameTexture.GetComponent(typeof(GUITexture))).enabled = false;
		((GUITexture)optionTexture.GetComponent(typeof(GUITexture))).enabled = false;
		((GUITexture)aboutTexture.GetComponent(typeof(GUITexture))).enabled = false;
		((GUITexture)moreAppsByDormetorTexture.GetComponent(typeof(GUITexture))).enabled = false;		
		// Toggling blocks further button presses before TrackSelectionScript takes over.
		isTextureShown = !isTextureShown;
		gameObject.GetComponent<TrackSelectionScript>().enabled = true;		
		gameObject.GetComponent<MainMenu>().enabled = false;
	}
		
	public virtual void animateStart()
	{
		isAnimate = true;
		isTextureShown = true;
	}	
}
