/*
 * Picks a body texture for one car from the saved colour choice and gives the two AI cars the
 * colours on either side of the player's. Each car's id is stored under its own key.
 */
using UnityEngine;
 [System.Serializable]
public class SelectedCarColor : MonoBehaviour {

	
	public Texture2D car_t_01_Tex2D;
	public Texture2D car_t_02_Tex2D;
	public Texture2D car_t_03_Tex2D;
	public Texture2D car_t_04_Tex2D;
	public Texture2D car_t_05_Tex2D;
	public Texture2D car_t_06_Tex2D;
	
	public int car_id;
	
	 public void Awake () {
	
			int i = PlayerPrefs.GetInt("_kCarColor");
			
		
			// Any other car_id stores nothing but still applies the saved colour below.
			if (car_id == 1)
				PlayerPrefs.SetInt("_kBuggyIcon_Player", i);	
			else if (car_id == 2)
			{
				// Car 2 takes the previous colour, wrapping 1 to 6, and car 3 takes the next,
				// wrapping 6 to 1. With a saved colour of 1, the player gets 1, car 2 gets 6 and
				// car 3 gets 2.
				if (i > 1)
					i--;
				else
					i = 6;
				PlayerPrefs.SetInt("_kBuggyIcon_AI_B", i);		
			}
				
			else if (car_id == 3)
			{
				if (i < 6)
					i++;
				else
					i = 1;
				
				PlayerPrefs.SetInt("_kBuggyIcon_AI_C", i);		
			}
				
				
				
				
			// Ids outside 1 to 6, such as 0 when _kCarColor was never saved, match no case and
			// leave the material texture unchanged.
			switch (i) 
			{
				 case 1:
		        		renderer.materials[0].mainTexture = car_t_01_Tex2D;
		          	break;
		        case 2:
		        		renderer.materials[0].mainTexture = car_t_02_Tex2D;
		          	break;		          	
		        case 3:
		        		renderer.materials[0].mainTexture = car_t_03_Tex2D;
		        	break;

		        case 4:
		        		renderer.materials[0].mainTexture = car_t_04_Tex2D;
		        	break;
		          	
		       	case 5:
		        		renderer.materials[0].mainTexture = car_t_05_Tex2D;
		        	break;
		        	
		        case 6:
		        		renderer.materials[0].mainTexture = car_t_06_Tex2D;
		        	break; 	      	
			}
	}
}
