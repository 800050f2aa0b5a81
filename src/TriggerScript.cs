/*
 * Counts laps and decides when a race or time trial ends, using the static directionCheck flag
 * that TriggerDirectioncheck sets after a full in-order loop of checkpoints. A lap is added when
 * Collider_Bottom leaves this trigger while that flag is set. Update then checks every frame
 * whether the lap count has passed the target. When it has, Update sets the shared finishedLap and
 * gameOver flags that TriggerDirectioncheck and Car read.
 */
using UnityEngine;

[System.Serializable]
public class TriggerScript : MonoBehaviour
{
    [System.NonSerialized]
    public static bool finishedLap; // Static variables (shared between instances)
    [System.NonSerialized]
    public static bool gameOver; // Static variables (shared between instances)
    [System.NonSerialized]
    public static int lap = 1; // Static variables (shared between instances)
    [System.NonSerialized]
    public static int totalLap = 1; // Static variables (shared between instances)

    private GUIText LapText;
    private bool isPlayingAIMode;

    public void Awake()
    {
        if (Application.loadedLevel == 5 || Application.loadedLevel == 6)
        {
            isPlayingAIMode = true;
        }
        else
        {
            isPlayingAIMode = false;
        }

        if (isPlayingAIMode)
        {
            if (PlayerPrefs.HasKey("_kNumberOfLaps"))
            {
                // AI mode takes the chosen lap count from PlayerPrefs and stores 1 as the default
                // the first time.
                totalLap = PlayerPrefs.GetInt("_kNumberOfLaps");
            }
            else
            {
                totalLap = 1;
                PlayerPrefs.SetInt("_kNumberOfLaps", 1);
            }
        }
        else
        {
            // Non-AI levels always run a single lap.
            totalLap = 1;
        }
    }

    public void Start()
    {
        // Static fields keep their values across scene loads, so Start resets them for each new
        // race.
        lap = 1;
        gameOver = false;
        finishedLap = false; // finished race flag

        LapText = GameObject.Find("_LapText").GetComponent<GUIText>();
    }

    public void OnTriggerExit(Collider other)
    {
        // Requiring directionCheck means the line only counts after checkpoint 44 was passed in
        // order; clearing it afterwards stops a second exit from adding another lap.
        if (other.collider.gameObject.name == "Collider_Bottom" && TriggerDirectioncheck.directionCheck)
        {
            lap = lap + 1; //increase the lap count number
            LapText.text = "Lap: " + lap.ToString() + "/" + totalLap.ToString(); //update the lap status text
            TriggerDirectioncheck.directionCheck = false; //reset flag

            // prevent cheating - let driver finish the lap correctly
            Destroy(GameObject.Find("FinishedCollider"));
        }
    }

    public void Update()
    {
        // show finished lap onscreen text
        if (lap > totalLap)
        {
            // On completion lap is totalLap + 1, so the display is clamped to show, for example,
            // 3/3 rather than 4/3.
            LapText.text = "Lap: " + totalLap.ToString() + "/" + totalLap.ToString();
        }
        else
        {
            LapText.text = "Lap: " + lap.ToString() + "/" + totalLap.ToString();
        }

        // finished lap?
        if (lap > totalLap)
        {
            // time attack mode
            if (!isPlayingAIMode)
            {
                // With the forward timer, a faster time is saved as the new best and counts as a
                // finish, while a slower one ends the game; an exactly equal time matches neither
                // branch.
                bool timerIsRunning = GameObject.Find("_TrackTimer").GetComponent<TimerFunction1>().enabled;
                if (timerIsRunning)
                {
                    if (TimerFunction1.completedMilliSeconds < BestTimeScript.bestMilliSeconds)
                    {
                        // Update saved best time
                        PlayerPrefs.SetString("_kBestTimeString", mathUtil.total_ms_TO_min_sec_ms(TimerFunction1.completedMilliSeconds));
                        PlayerPrefs.SetInt("_kBestMilliSeconds", TimerFunction1.completedMilliSeconds);
                        // Once the best equals the completed time, later frames match neither
                        // branch as long as that time stays the same.
                        BestTimeScript.bestMilliSeconds = TimerFunction1.completedMilliSeconds;
                        finishedLap = true;
                        Car.gameOver = false;
                        gameOver = false;
                    }
                    else if (TimerFunction1.completedMilliSeconds > BestTimeScript.bestMilliSeconds)
                    {
                        // Keep the previous best time
                        PlayerPrefs.SetString("_kBestTimeString", mathUtil.total_ms_TO_min_sec_ms(BestTimeScript.bestMilliSeconds));
                        PlayerPrefs.SetInt("_kBestMilliSeconds", BestTimeScript.bestMilliSeconds);
                        Car.gameOver = true;
                        finishedLap = false;
                        gameOver = true;
                    }
                }
                else
                {
                    // With the countdown timer, reaching the line while its text is not yet
                    // 00:00:00 sets gameOver.
                    bool timerIsReversing = GameObject.Find("_TrackTimer").GetComponent<ReverseTimerScript1>().enabled;
                    if (timerIsReversing)
                    {
                        GUIText reverseTimerText = (GUIText)GameObject.Find("_TrackTimer").GetComponent(typeof(GUIText));
                        if (reverseTimerText.text != "00:00:00")
                        {
                            gameOver = true;
                        }
                    }
                }
            }
            else // race mode
            {
                // Race mode always ends with finishedLap set, whatever the finishing position.
                finishedLap = true;
                Car.gameOver = false;
                gameOver = false;
            }
        }
    }
}
