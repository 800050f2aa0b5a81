/*
 * Converts minutes, seconds and hundredths into one count of hundredths, and turns such a count
 * back into zero-padded mm:ss:hh text.
 */
using UnityEngine;


[System.Serializable]
public class mathUtil : MonoBehaviour {
	public static int min_sec_ms_TO_total_ms( int min, int sec, int ms){
		return ( min*60 + sec) *100 + ms;
	}
	public static string total_ms_TO_min_sec_ms( int total_ms ){
		// Reverses the packing: 21000 gives 0 hundredths and 210 seconds, which become 30 seconds
		// and 3 minutes.
		int ms = total_ms%100;
		int sec_total = total_ms/100;
		int sec = sec_total %60;
		int min = sec_total/60;
	string min_str, sec_str, ms_str;
	if( min < 10 )
		min_str =  "0"+ min.ToString("F0");
	else
		min_str = ""+ min.ToString("F0");
	
	if( sec < 10 )
		sec_str =  "0"+ sec.ToString("F0");
	else
		sec_str = ""+ sec.ToString("F0");
	
	if( ms < 10 )
		ms_str =  "0"+ ms.ToString("F0");
	else
		ms_str = ""+ ms.ToString("F0");
	
	return min_str+":"+ sec_str+":"+ms_str;
		
	}
}
