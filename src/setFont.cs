/*
 * On screens narrower than 960 pixels, swaps the fonts of the race HUD texts and moves three of
 * them, once at Start through Setup_Scene. Wider screens keep the fonts and positions already set
 * on the objects.
 */
using UnityEngine;

public class setFont : MonoBehaviour {

	public Font DS_Digit_alert;
	public Font DS_Digit_smaller;
	public Font DS_Digit_big;
	public Font DS_Digit_bigger;
	public GUIText lap_GuiText;
	public GUIText raceStats_GuiText;
	public GUIText speed_GuiText;
	public GUIText topLapTimeText_GuiText;
	public GUIText trackTimer_GuiText;
	public GUIText countText_GuiText;
	public GUIText bestTimeText_GuiText;
	public GUIText wrongWayText_GuiText;
	public GUIText finishedText_GuiText;
	public GUIText gameText_GuiText;
	public GUIText overText_GuiText;

	public virtual void Start () {
		Setup_Scene (); 
	}

	public virtual void Setup_Scene () {
		
		// Checked only once, so a later resolution change neither applies nor undoes these
		// settings.
		if(Screen.width < 960)  {
			lap_GuiText.font = DS_Digit_smaller;
			raceStats_GuiText.font = DS_Digit_smaller;
			speed_GuiText.font = DS_Digit_smaller;
			topLapTimeText_GuiText.font = DS_Digit_smaller;
			trackTimer_GuiText.font = DS_Digit_big;
			wrongWayText_GuiText.font = DS_Digit_alert;
			gameText_GuiText.font = DS_Digit_alert;
			overText_GuiText.font = DS_Digit_alert;
			finishedText_GuiText.font= DS_Digit_alert;
			countText_GuiText.font = DS_Digit_bigger;
			bestTimeText_GuiText.font = DS_Digit_alert;
			// Only speed, top lap time and track timer are repositioned; these local positions
			// replace the scene's values.
			speed_GuiText.transform.localPosition = new Vector3(-2.14f,2.01f,-0.87f);
			topLapTimeText_GuiText.transform.localPosition = new Vector3(-1.16f,2.04f,-0.87f);
			trackTimer_GuiText.transform.localPosition = new Vector3(-1.29f,2.08f,-0.87f);
		}	
	}
}
