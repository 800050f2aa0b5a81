/*
 * Shows a running race clock on the attached GUIText. Counting starts after a three-second delay
 * and then adds frame time while neither TriggerScript.finishedLap nor Car.gameOver is set. The
 * total is shown as two-digit minutes, seconds and hundredths. Update launches the startTimer
 * coroutine every frame, and once counting has begun each launch adds one frame's delta straight
 * away. The formatted text and the mathUtil total are also published through static fields for
 * other scripts to read.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class TimerFunction1 : MonoBehaviour
{
	/// <summary>
	/// Set by the first delayed coroutine to finish; from then on each frame's coroutine counts
	/// without waiting.
	/// </summary>
	private bool show;
	private float sec;
	[NonSerialized]
	public static int mins;
	[NonSerialized]
	public static float ms;
	private int wholeSec;
	private float finalsec;
	[NonSerialized]
	public static int completedMilliSeconds;
	private GUIText goText;
	[NonSerialized]
	public static string bestText;

    public virtual void Start()
    {
        sec = 0;
        completedMilliSeconds = 0;
        goText = (GUIText)gameObject.GetComponent(typeof(GUIText));
    }

    public virtual void Update()
    {
        // Before counting begins, every coroutine started here waits three seconds, so many
        // overlap; the show check lets only the first to wake switch counting on.
        StartCoroutine(startTimer());
    }

    public virtual IEnumerator startTimer()
    {
        if (!show)
        {
			yield return new WaitForSeconds(3);
            if (show) yield break;//another frame's coroutine has already started the count
            show = true;

            if (!TriggerScript.finishedLap && !Car.gameOver)
            {
                sec = sec + Time.deltaTime;
                Convert_Secs_To_Format_MMSSMM(sec);
            }
        }
        else
        {
            if (!TriggerScript.finishedLap && !Car.gameOver)
            {
                sec = sec + Time.deltaTime;
                Convert_Secs_To_Format_MMSSMM(sec);
            }
        }
    }

    public virtual void Convert_Secs_To_Format_MMSSMM(float seconds)
    {
        // Worked through: sec of 125.37 gives mins 2, finalsec about 5.37, wholeSec 125 and ms
        // about 37, so the text reads 02:05:37; ms holds hundredths of a second.
        mins = (int)(sec / 60);
        finalsec = sec - mins * 60;
        wholeSec = (int)sec;
        ms = 100 * (sec - wholeSec);
        string min = null;
        string fsec = null;
        string fms = null;

        if (mins < 10)
            min = "0" + mins.ToString("F0");//for ex:  2 gets converted to "02"
        else
            min = mins.ToString("F0");//for ex:  22 gets converted to "22"

        if (finalsec < 10)
            fsec = "0" + ((int)finalsec).ToString();//for ex:  2.6 gets converted to "02"
        else
            fsec = ((int)finalsec).ToString();//for ex:  22.6 gets converted to "22"

        if (ms < 10)
            fms = "0" + ((int)ms).ToString();//for ex:  2 gets converted to "02"
        else
            fms = ((int)ms).ToString();//for ex:  22 gets converted to "22"

        goText.text = min + ":" + fsec + ":" + fms;
        // bestText is overwritten on every call with the current running time.
        bestText = "Best: " + min + ":" + fsec + ":" + fms;
        // Receives minutes, whole seconds and the truncated hundredths value, recomputed on each
        // frame the clock runs.
        completedMilliSeconds = mathUtil.min_sec_ms_TO_total_ms(mins, (int)finalsec, (int)ms);
    }
}
