using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

//*********This timer is opposite to Timerwait();
//*********This timer is placed for countdown purposes

/// <summary>
///   Used to implement the count down timer. It is called in the main race when in the count down mode
/// </summary>
[Serializable]
public class ReverseTimerScript1 : MonoBehaviour {
	//timer to count in minutes
	public float minsToCount;
	
	//timer to count in seconds
	public float secondsToCount;
		
	bool show;
	float sec;
	float mins;
	int ms;
	int wholeSec;	
	
	
	// Use this for initialization
	public virtual void Start () {
		mins=minsToCount;
		sec=(59-secondsToCount);		
	}

    public virtual void Update()
    {        
        StartCoroutine(startTimer());
    }

    public virtual IEnumerator startTimer()
    {
        if (!show)
        {
            //wait 3 secs for race start
            yield return new WaitForSeconds(3f);
            if (show) yield break;//another frame's coroutine has already started the count
            show = true;
            if (!TriggerScript.finishedLap && !Car.gameOver)//if not finished lap and game over..count sec
            {
                sec += Time.deltaTime;
                R_Convert_Secs_To_Format_MMSSMM(sec);
            }
        }
        else if (!TriggerScript.finishedLap && !Car.gameOver)//if not finished lap and game over..count sec
        {
            sec += Time.deltaTime;
            R_Convert_Secs_To_Format_MMSSMM(sec);
        }
    }


	public virtual void R_Convert_Secs_To_Format_MMSSMM (float seconds) {
		
		if(sec>=59 && mins!=0)
		{
			mins=mins-1;
			sec=0;
		}
		wholeSec=(int)sec;
		ms=(int)(100*(sec-wholeSec));

		if((59-sec)<0)
		{
			sec=59;
			ms=100;
		}
		
		string mins_1=null,sec_1=null,ms_1=null;

		if(mins<10)
			mins_1="0"+mins.ToString("F0");
		else
		{
			mins_1=mins.ToString("F0");
		}
		
		if((59-sec)<10)
			sec_1="0"+((int)(59-sec)).ToString();//one reason why it is REVERSE
		else
		{
			sec_1= ((int)(59-sec)).ToString();
		}
		
		if(100-ms<10)
			ms_1 ="0"+(100-ms).ToString("F0");//one reason why it is REVERSE
		else
		{
			ms_1= (100-ms).ToString("F0");
		}
		//setting the string text directly
		
		guiText.text=mins_1+":"+sec_1+":"+ms_1;
	}
}
