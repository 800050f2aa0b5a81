using UnityEngine;

public class loadingAnim : MonoBehaviour {
	
	
	public Texture2D menuTexture;
	public Texture2D menuLoadingTexture;
	GUITexture t1;
	
	
	public virtual void Start () {
		
		t1= (GUITexture)gameObject.GetComponent(typeof(GUITexture));
		
	}
	
	public virtual void  OnGUI () {
		
		
		if((Time.time%1.5f) < 0.5f)
			t1.texture = menuTexture;
		else
			t1.texture = menuLoadingTexture;
		
		
	}
	
	public virtual void Main () {
	}
}
