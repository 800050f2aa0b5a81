/*
 * Blinks the attached GUITexture between two textures on a repeating cycle.
 */
using UnityEngine;

public class loadingAnim : MonoBehaviour {
	
	
	public Texture2D menuTexture;
	public Texture2D menuLoadingTexture;
	GUITexture loadingGuiTexture;
	
	
	public virtual void Start () {
		
		loadingGuiTexture= (GUITexture)gameObject.GetComponent(typeof(GUITexture));
		
	}
	
	public virtual void  OnGUI () {
		
		
		// Per 1.5 s cycle: menuTexture for 0.5 s, then menuLoadingTexture; e.g. 2.0 % 1.5 = 0.5
		// picks the latter.
		if((Time.time%1.5f) < 0.5f)
			loadingGuiTexture.texture = menuTexture;
		else
			loadingGuiTexture.texture = menuLoadingTexture;
		
		
	}
}
