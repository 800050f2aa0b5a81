/*
 * Keeps a ranked list of race finishers in PlayerPrefs and draws the first three as an
 * immediate-mode GUI table. The static testDisplay writes each new entry (name, place, colour id,
 * blink flag) into numbered keys such as names0 and positions0. It then reorders all the slots so
 * that lower place numbers come first. Once the static canDrawGUI flag is set, OnGUI reads slots 0
 * to 2 back every frame. The Flash coroutine started in Start flips the shared display flag every
 * half second, so rows whose blink flag is 1 appear and vanish.
 */
using UnityEngine;
using System.Collections;
 [System.Serializable]
public class ScoreBoard : MonoBehaviour {
 
	
	static int i = 0, j = 0;
	int flashFrame = 1;
	static int tempBlink = 0, tempPos = 0, numberOfPlayer = 0;
	public int []positions;
	
	/// <summary>
	/// Next PlayerPrefs slot to write and the upper bound of the sort in testDisplay; Start resets
	/// it to 0, so later entries are written from slot 0 again.
	/// </summary>
	static public int countPrefs = 0;
	
	float sw, sh;
	static float tempTime=0;
	static public float []oldTime;	
	float yposOthers1, yposOthers2, yposOthers3, yposOthers4;
	/// <summary>
	/// isPosition gates the swap in testDisplay and is only set true in Start, so no reordering
	/// happens before a Start has run.
	/// </summary>
	static bool isPosition, isTime; 	
	/// <summary>
	/// Set by Flash: true during the visible half of each second, false during the hidden half.
	/// </summary>
	bool display;	
	static string tempName;
	static public string []names;

	static int tempColor;
	static public int []color_id;
	 
	public GUIStyle alignLeft;
	public GUIStyle alignCenter;
	public GUIStyle alignRight;	
	public GUIStyle title1_GUI;
	public GUIStyle title2_GUI;
	public GUIStyle title3_GUI;
	
	public Texture2D bg_Tex2D;
	public Texture2D titleRow_bgColor_Tex2D;
	public Texture2D posOthers_Tex2D;
	public Texture2D animate_Tex2D;
	public Texture2D one1, two;
	
	/// <summary>
	/// OnGUI draws nothing until this is true; Start clears it.
	/// </summary>
	static public bool canDrawGUI;
	static public ScoreBoard obj_SB;
	
	public Texture2D car_t_1_Tex2D;
	public Texture2D car_t_2_Tex2D;
	public Texture2D car_t_3_Tex2D;
	public Texture2D car_t_4_Tex2D;
	public Texture2D car_t_5_Tex2D;
	public Texture2D car_t_6_Tex2D;
	
	/// <summary>
	/// Icons beside places 1 to 3; they start as the fourth colour and are replaced every frame
	/// from the stored colour ids.
	/// </summary>
	Texture2D icon_carThatCameFirst;
	Texture2D icon_carThatCameSecond;
	Texture2D icon_carThatCameThird;	
	
	string[] k1;
	string[] str;	
	
	public int tempInt = 0;
	
	 void Start () {
		icon_carThatCameFirst = car_t_4_Tex2D;
		icon_carThatCameSecond = car_t_4_Tex2D;
		icon_carThatCameThird = car_t_4_Tex2D;
	
		obj_SB = this;
		canDrawGUI = false;
		numberOfPlayer = 0;
		countPrefs = 0;
		
		flashFrame = 1;
		str = new string [3];
		str[0] = str[1] = str[2] = "";
		display = true;
		isPosition = true;
		isTime = false;
		  i=0;
		StartCoroutine("Flash");
	}
	
	/// <summary>
	/// Maps a stored colour id from 1 to 6 onto its car texture; any other value, including the 0
	/// that PlayerPrefs.GetInt returns for a missing key, yields null.
	/// </summary>
	Texture2D obtainIcon(int color_int)
	 {
	 	switch (color_int) 
	 	{
	 	
		 	case 1:
		 		
		 		return car_t_1_Tex2D;	
		 		
		 	case 2:
		 		
		 		return car_t_2_Tex2D;
		 	
		 	case 3:
		 		
		 		return car_t_3_Tex2D;
		 		
		 	case 4:
		 		
		 		return car_t_4_Tex2D;
		 		
		 	case 5:
		 		return car_t_5_Tex2D;
		 		
		 	case 6:
		 		return car_t_6_Tex2D;
		 	
		 	default:
		 		
		 		return null;	 	
		 				 	
	 	}
	 	
	 }
	void OnGUI (){
		//Load the position and name variables from PlayerPrefs
			if(canDrawGUI)
			{
				sw = Screen.width;
				sh = Screen.height;
				// Screens at least 960 px wide use larger divisors, which move the rows up: with
				// sh = 640, yposOthers2 = 2.6 puts the first row at about 246 px, while 2.5 puts
				// it at 256.
				if(sw >= 960)
				{
					yposOthers1 = 4.7f;
					yposOthers2 = 2.6f;
					yposOthers3 = 1.94f;
					yposOthers4 = 1.56f;
				}
				else
				{
					yposOthers1 = 4.15f;
					yposOthers2 = 2.5f;
					yposOthers3 = 1.77f;
					yposOthers4 = 1.43f;
				}
				
				GUI.DrawTexture(new Rect(sw/7, sh/yposOthers1, sw/1.39f, sh/8), titleRow_bgColor_Tex2D);
				
				
				//Coloumn names
				GUI.Label(new Rect(sw/6.3f, sh/4.26f, sw/3, sw/6), "Name", title1_GUI);
				GUI.Label(new Rect(sw/2.7f, sh/4.26f, sw/3, sw/6), "Position", title2_GUI);
				
				// Slot 0 is always labelled place 1 because testDisplay keeps the slots sorted by
				// place. A blinking row is drawn only while display is true; in the off phase only
				// empty labels are drawn, so the row disappears.
				if(PlayerPrefs.GetInt("blink0")==1)
				{
					if(display)
					{
						GUI.DrawTexture(new Rect(sw/7, sh/yposOthers2, sw/1.39f, sh/12), animate_Tex2D);	
						GUI.Label(new Rect(sw/6.3f, sh/2.5f, sw/3, sh/8), PlayerPrefs.GetString("names0"), alignLeft);
						GUI.Label(new Rect(sw/2.7f, sh/2.5f, sw/3, sh/8), "1", alignCenter);
						
						
						//Car as Award
						
						tempInt = PlayerPrefs.GetInt("color_id0");
						
						
						icon_carThatCameFirst = obtainIcon(tempInt);
							
						GUI.DrawTexture(new Rect(sw/1.3f, sh/yposOthers2, sw/16, sw/20), icon_carThatCameFirst);
						
					
					}
					else
					{
						GUI.Label(new Rect(sw/6.1f, sh/2.5f, sw/3, sh/8), "", alignLeft);
						GUI.Label(new Rect(sw/2.7f, sh/2.5f, sw/3, sh/8), "", alignCenter);
					}
				}
				else
				{
					GUI.DrawTexture(new Rect(sw/7, sh/yposOthers2, sw/1.39f, sh/12), posOthers_Tex2D);	
					GUI.Label(new Rect(sw/6.3f, sh/2.5f, sw/3, sh/8), PlayerPrefs.GetString("names0"), alignLeft);
					GUI.Label(new Rect(sw/2.7f, sh/2.5f, sw/3, sh/8), "1", alignCenter);
					tempInt = PlayerPrefs.GetInt("color_id0");
						
					icon_carThatCameFirst = obtainIcon(tempInt);
							
						GUI.DrawTexture(new Rect(sw/1.3f, sh/yposOthers2, sw/16, sw/20), icon_carThatCameFirst);
				}
				
				// Slot 1 fills row 2 with the same blink handling; its labels sit at sh/2 + 20
				// rather than at a divisor of the height.
				if(PlayerPrefs.GetInt("blink1")==1)
				{
					if(display)
					{
						GUI.DrawTexture(new Rect(sw/7, sh/yposOthers3, sw/1.39f, sh/12), animate_Tex2D);	
						GUI.Label(new Rect(sw/6.3f, sh/2+20, sw/3, sh/8), PlayerPrefs.GetString("names1"), alignLeft);
						GUI.Label(new Rect(sw/2.7f, sh/2+20, sw/3, sh/8), "2", alignCenter);
						
						//Car as Award
							tempInt = PlayerPrefs.GetInt("color_id1");
						
						icon_carThatCameSecond = obtainIcon(tempInt);
							
						GUI.DrawTexture(new Rect(sw/1.3f, sh/yposOthers3, sw/16, sw/20), icon_carThatCameSecond);
						
					}
					else
					{
						GUI.Label(new Rect(sw/6.3f, sh/2+20, sw/3, sh/8), "", alignLeft);
						GUI.Label(new Rect(sw/2.7f, sh/2+20, sw/3, sh/8), "", alignCenter);
					}
				}
				else
				{
					GUI.DrawTexture(new Rect(sw/7, sh/yposOthers3, sw/1.39f, sh/12), posOthers_Tex2D);	
					GUI.Label(new Rect(sw/6.3f, sh/2+20, sw/3, sh/8), PlayerPrefs.GetString("names1"), alignLeft);
					GUI.Label(new Rect(sw/2.7f, sh/2+20, sw/3, sh/8), "2", alignCenter);
					tempInt = PlayerPrefs.GetInt("color_id1");
						
						icon_carThatCameSecond = obtainIcon(tempInt);
							
						GUI.DrawTexture(new Rect(sw/1.3f, sh/yposOthers3, sw/16, sw/20), icon_carThatCameSecond);
				}
				
				// Slot 2 fills row 3.
				if(PlayerPrefs.GetInt("blink2")==1)
				{
					if(display)
					{
						GUI.DrawTexture(new Rect(sw/7, sh/yposOthers4, sw/1.39f, sh/12), animate_Tex2D);	
						GUI.Label(new Rect(sw/6.3f, sh/1.6f+20, sw/3, sh/8), PlayerPrefs.GetString("names2"), alignLeft);
						GUI.Label(new Rect(sw/2.7f, sh/1.6f+20, sw/3, sh/8), "3", alignCenter);
						//Car as Award
						
						tempInt = PlayerPrefs.GetInt("color_id2");
						
						icon_carThatCameThird = obtainIcon(tempInt);
							
						GUI.DrawTexture(new Rect(sw/1.3f, sh/yposOthers4, sw/16, sw/20), icon_carThatCameThird);
					
					}
					else
					{
						GUI.Label(new Rect(sw/6.3f, sh/1.6f+20, sw/3, sh/8), "", alignLeft);
						GUI.Label(new Rect(sw/2.7f, sh/1.6f+20, sw/3, sh/8), "", alignCenter);
					}
				}
				else
				{
					GUI.DrawTexture(new Rect(sw/7, sh/yposOthers4, sw/1.39f, sh/12), posOthers_Tex2D);	
					GUI.Label(new Rect(sw/6.3f, sh/1.6f+20, sw/3, sh/8), PlayerPrefs.GetString("names2"), alignLeft);
					GUI.Label(new Rect(sw/2.7f, sh/1.6f+20, sw/3, sh/8), "3", alignCenter);
					
					tempInt = PlayerPrefs.GetInt("color_id2");
						
						icon_carThatCameThird = obtainIcon(tempInt);
							
						GUI.DrawTexture(new Rect(sw/1.3f, sh/yposOthers4, sw/16, sw/20), icon_carThatCameThird);
					
				}
		
		}
		
	}
	 
		/// <summary>
		/// Writes one finisher into slot countPrefs, then sorts slots 0 to countPrefs by stored
		/// position, swapping all four fields together so that names, blink flags and colour ids
		/// stay with their place.
		/// </summary>
		public static void testDisplay(string name, int pos, bool isblink, int color_id)
		{
		  	numberOfPlayer++;
				PlayerPrefs.SetString("names"+countPrefs, name);		
		      	PlayerPrefs.SetInt("positions"+countPrefs, pos);
		      	PlayerPrefs.SetInt("color_id"+countPrefs, color_id);
		       	
		       	if (isblink)
		       		PlayerPrefs.SetInt("blink"+countPrefs, 1);
		       	else if (!isblink)
		       		PlayerPrefs.SetInt("blink"+countPrefs, 0);
		       			       	
		    // Slot t is compared with each slot d below countPrefs and swapped when t's place is
		    // less than or equal to d's. Example with countPrefs = 1, slot 0 at place 2 and new
		    // slot 1 at place 1: t=0, d=0 swaps a slot with itself; then t=1, d=0 finds 1 <= 2 and
		    // swaps, leaving place 1 in slot 0.
		    for(int t=0; t<=(countPrefs); t++)
		    { 	      
		        for (int d=0; d<(countPrefs); d++)
		        {
		        	if ((isPosition) && (PlayerPrefs.GetInt("positions"+t) <= PlayerPrefs.GetInt("positions"+d)))
		        	{
		        		tempPos = PlayerPrefs.GetInt("positions"+t);  
		        		PlayerPrefs.SetInt ("positions"+t, PlayerPrefs.GetInt("positions"+d));
		        		PlayerPrefs.SetInt ("positions"+d,tempPos);
		        		
		        		
		        		tempName = PlayerPrefs.GetString("names"+t);
		        		
		        		PlayerPrefs.SetString ("names"+t, PlayerPrefs.GetString("names"+d));
		        		PlayerPrefs.SetString ("names"+d,tempName);
		        		
		        		tempBlink = PlayerPrefs.GetInt("blink"+t);  
		        		
		        		PlayerPrefs.SetInt ("blink"+t, PlayerPrefs.GetInt("blink"+d));
		        		
		        		PlayerPrefs.SetInt ("blink"+d, tempBlink);	
		        		
		        		tempColor = PlayerPrefs.GetInt("color_id"+t);  
		        		
		        		PlayerPrefs.SetInt ("color_id"+t, PlayerPrefs.GetInt("color_id"+d));
		        		
		        		PlayerPrefs.SetInt ("color_id"+d, tempColor);		        		
		        		
		        	}
		        }
		     }
		       	// Incremented only after the sort, so the new entry took part in the loops above
		       	// as index countPrefs.
		       	countPrefs++;	
		       		
		}
	
	
	// Blinking highlight coroutine
	IEnumerator  Flash () {
		// Each one-second cycle shows the rows after 0.5 s and swaps animate_Tex2D between one1
		// and two, then hides them after another 0.5 s. Consecutive visible phases therefore
		// alternate the two frames. The loop runs for as long as the component lives.
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			display = true;
			if (flashFrame == 1)
			{
				animate_Tex2D = one1;
				flashFrame = 2;
			}
			else if (flashFrame == 2)
			{
				animate_Tex2D = two;
				flashFrame = 1;
			}
			
			yield return new WaitForSeconds(0.5f);
			display = false;
			
		}
		
	}
	
}
