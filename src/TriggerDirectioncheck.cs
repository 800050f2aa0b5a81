/*
 * Tracks each car's progress around a circuit of 44 trigger checkpoints named "1" to "44". It
 * accepts only the next expected checkpoint and, for the player's car, shows a warning when a
 * checkpoint is hit out of order. Each car runs its own instance, but the static fields are
 * shared. Each car writes its own positionStatus slot, and in AI race mode the three grades are
 * recomputed from all of them on every accepted checkpoint. directionCheck is set after checkpoint
 * 44 and is read and cleared by TriggerScript when it counts the lap, while
 * TriggerScript.finishedLap in turn freezes the scores and brings up the scoreboard and the return
 * to the menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerDirectioncheck : MonoBehaviour
{
    [System.NonSerialized]
    public static Transform triggerPosition; // Static variables (shared between instances)
    [System.NonSerialized]
    public static string nextTriggerName; // Static variables (shared between instances)
    /// <summary>
    /// Number of the checkpoint this car must enter next, kept in 1..44 and wrapped from 44 back to
    /// 1.
    /// </summary>
    int triggerNo = 1; //trigger number
    /// <summary>
    /// Counts wraps past checkpoint 44; it only grows in AI mode and resetOnFall leaves it
    /// unchanged.
    /// </summary>
    int currentLap = 1;
    int HitTriggerInt;
    [System.NonSerialized]
    public static bool directionCheck; // Static variables (shared between instances)
    [System.NonSerialized]
    public static int positionStatus_buggyA; // Static variables (shared between instances)
    [System.NonSerialized]
    public static int positionStatus_buggyB; // Static variables (shared between instances)
    [System.NonSerialized]
    public static int positionStatus_buggyC; // Static variables (shared between instances)

    private bool isPlayingAIMode;
    private GUIText RaceStats_GUIText;
    [System.NonSerialized]
    public static int grade_buggyA = 3; //order:1, 2, 3 (3rd place by default)
    [System.NonSerialized]
    public static int grade_buggyB = 3; //order:1, 2, 3 (3rd place by default)
    [System.NonSerialized]
    public static int grade_buggyC = 3; //order:1, 2, 3 (3rd place by default)

    /// <summary>
    /// Makes the scoreboard appear only once per Start; cleared the first time it is shown.
    /// </summary>
    bool canFinallyShowUpTheScoreBoard;

    public void Awake()
    {
        // Levels 5 and 6 run as AI race mode; every other level takes the single-car path.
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
            // The _RaceStats text is looked up only in AI mode, and OnTriggerEnter writes to it
            // only on the AI path.
            RaceStats_GUIText = GameObject.Find("_RaceStats").GetComponent<GUIText>();
        }
    }

    public void Start()
    {
        canFinallyShowUpTheScoreBoard = true;
        // Every car starts out expecting checkpoint "1", so the scene needs an object with exactly
        // that name.
        triggerPosition = GameObject.Find("1").transform; //first trigger
        nextTriggerName = triggerNo.ToString();
    }

    public void resetOnFall()
    {
        // Sends the car back to expecting checkpoint 1 and reruns Start, which also re-arms the
        // scoreboard flag; currentLap is not reset.
        triggerNo = 1;
        Start();
    }

    /// <summary>
    /// Returns IEnumerator so Unity runs it as a coroutine, which lets the scoreboard branch wait
    /// before enabling the GUI.
    /// </summary>
    public System.Collections.IEnumerator OnTriggerEnter(Collider trigger)
    {
        int HitTriggerInt = triggerNo - 1; // a collider that is not a checkpoint counts as the one expected

        // prevent cheating - let driver finish the lap correctly
        if (trigger.collider.name == "43" && GameObject.Find("FinishedCollider"))
        {
            Object.Destroy(GameObject.Find("FinishedCollider"));
        }

        string collisionName = triggerNo.ToString();
        // Records the expected number as it was on entry, before any advance below.
        nextTriggerName = triggerNo.ToString();
        GameObject wrongWayText = GameObject.Find("WrongWayText");

        // Only the exactly expected checkpoint advances progress; any other one falls through to
        // the wrong-way check at the end.
        if (trigger.collider.name == collisionName)
        {
            if (isPlayingAIMode)
            {
                // Every car wraps at 44 and counts its own lap here, but only the player's car
                // raises directionCheck.
                if (triggerNo == 44)
                {
                    triggerNo = 1;
                    if (gameObject.name == "Car") // the flag lets the player's lap count at the finish line
                    {
                        directionCheck = true;
                    }
                    currentLap++;
                }
                else
                {
                    triggerNo++;
                }
            }
            else
            {
                // Outside AI mode there is a single car, so any instance passing 44 sets the flag.
                if (triggerNo == 44)
                {
                    triggerNo = 1;
                    directionCheck = true;
                }
                else
                {
                    triggerNo++;
                }
            }

            if (isPlayingAIMode)
            {
                // Scores stop changing once the race is finished, so the final order stays fixed
                // while the cars keep driving.
                if (!TriggerScript.finishedLap)
                {
                    if (gameObject.name == "Car")
                    {
                        // Example: passing checkpoint 43 on lap 1 gives 44 + 44 = 88, and passing
                        // 44 then sets triggerNo to 1 and currentLap to 2, giving 1 + 88 = 89. The
                        // score therefore rises by one per checkpoint across laps.
                        positionStatus_buggyA = triggerNo + (44 * currentLap);
                    }
                    else if (gameObject.name == "Car_AI_B")
                    {
                        positionStatus_buggyB = triggerNo + (44 * currentLap);
                    }
                    else if (gameObject.name == "Car_AI_C")
                    {
                        positionStatus_buggyC = triggerNo + (44 * currentLap);
                    }
                }

                // Sorts the three scores into grades 1 to 3. Example: with A=94, B=90 and C=92,
                // A>B and A>C make A first, then B>C fails, so C is 2 and B is 3. An exact tie
                // between two cars sends the comparison to the else branch.
                if (positionStatus_buggyA > positionStatus_buggyB)
                {
                    if (positionStatus_buggyA > positionStatus_buggyC)
                    {
                        grade_buggyA = 1;
                        if (positionStatus_buggyB > positionStatus_buggyC)
                        {
                            grade_buggyB = 2;
                            grade_buggyC = 3;
                        }
                        else
                        {
                            grade_buggyB = 3;
                            grade_buggyC = 2;
                        }
                    }
                    else
                    {
                        grade_buggyC = 1;
                        grade_buggyA = 2;
                        grade_buggyB = 3;
                    }
                }
                else
                {
                    if (positionStatus_buggyB > positionStatus_buggyC)
                    {
                        grade_buggyB = 1;
                        if (positionStatus_buggyA > positionStatus_buggyC)
                        {
                            grade_buggyA = 2;
                            grade_buggyC = 3;
                        }
                        else
                        {
                            grade_buggyA = 3;
                            grade_buggyC = 2;
                        }
                    }
                    else
                    {
                        grade_buggyC = 1;
                        grade_buggyB = 2;
                        grade_buggyA = 3;
                    }
                }

                string labelName = null;

                // Only the label of the car that hit the checkpoint is refreshed; the other labels
                // keep their last grade until those cars reach their own next checkpoint.
                if (gameObject.name == "Car")
                {
                    labelName = "name_" + gameObject.name;
                    ((TextMesh)GameObject.Find(labelName).GetComponent(typeof(TextMesh))).text = grade_buggyA.ToString();
                    GameObject.Find(labelName).renderer.material.color = Color.yellow;
                }
                else if (gameObject.name == "Car_AI_B")
                {
                    labelName = "name_" + gameObject.name;
                    ((TextMesh)GameObject.Find(labelName).GetComponent(typeof(TextMesh))).text = grade_buggyB.ToString();
                    GameObject.Find(labelName).renderer.material.color = Color.yellow;
                }
                else if (gameObject.name == "Car_AI_C")
                {
                    labelName = "name_" + gameObject.name;
                    ((TextMesh)GameObject.Find(labelName).GetComponent(typeof(TextMesh))).text = grade_buggyC.ToString();
                    GameObject.Find(labelName).renderer.material.color = Color.yellow;
                }
                // Always shows the player's grade, whichever car triggered the update.
                RaceStats_GUIText.text = "Pos: " + grade_buggyA.ToString() + "/3";

                // Runs once, when the player's car enters a checkpoint after TriggerScript has
                // marked the race finished.
                if (TriggerScript.finishedLap && gameObject.name == "Car" && canFinallyShowUpTheScoreBoard)
                {
                    canFinallyShowUpTheScoreBoard = false;

                    // Each entry gets a name, a grade, a flag that is true only for the player,
                    // and an icon index read from PlayerPrefs.
                    ScoreBoard.testDisplay("Player", grade_buggyA, true, PlayerPrefs.GetInt("_kBuggyIcon_Player"));
                    ScoreBoard.testDisplay("CPU", grade_buggyB, false, PlayerPrefs.GetInt("_kBuggyIcon_AI_B"));
                    ScoreBoard.testDisplay("CPU", grade_buggyC, false, PlayerPrefs.GetInt("_kBuggyIcon_AI_C"));

                    yield return new WaitForSeconds(0.5f); //WAIT A LITTLE BIT - before drawing the scoreboard GUI so that it can refresh/override strings first.

                    ScoreBoard.canDrawGUI = true;

                    // Hides the minimap while the scoreboard is up.
                    GameObject.Find("Map_Camera").camera.enabled = false;
                    GameObject.Find("MAPOBJ_GUI_Track").guiTexture.enabled = false;

                    // Started as a separate coroutine, so the scoreboard stays on screen during
                    // the 8-second wait before the menu loads.
                    StartCoroutine(gotoMainMenu());
                }
            }

            string nextTrigger = triggerNo.ToString();
            // After 44 wraps to 1 this finds "1" again; if no object has the name, triggerPosition
            // keeps its previous value.
            if (GameObject.Find(nextTrigger))
            {
                triggerPosition = GameObject.Find(nextTrigger).transform;
            }

            // An accepted checkpoint clears any earlier wrong-way warning.
            wrongWayText.GetComponent<GUIText>().text = string.Empty;
        }

        // Colliders on layer 19, named Capsule3 or parented to _CustomColliders are not
        // checkpoints and keep the default set above. Any other collider must have an integer
        // name, because int.Parse throws FormatException otherwise.
        if (trigger.collider.gameObject.layer != 19 &&
            trigger.collider.name != "Capsule3" &&
            trigger.collider.transform.parent.name != "_CustomColliders")
        {
            HitTriggerInt = int.Parse(trigger.collider.name);
        }

        // HitTriggerInt now holds the number that would follow the hit checkpoint. Example: a car
        // expecting 6 that hits 4 gets 5, which differs from 6, so triggerNo becomes 4 and the car
        // must pass checkpoint 4 forward again. After a correct hit of 5, triggerNo and
        // HitTriggerInt are both 6.
        HitTriggerInt++;
        if (triggerNo != HitTriggerInt && !directionCheck)
        {
            if (gameObject.name == "Car")
            {
                Color textOverrideColor = Color.red;
                wrongWayText.GetComponent<GUIText>().text = "Wrong Way";
                wrongWayText.GetComponent<GUIText>().material.color = textOverrideColor;
            }

            // AI cars get the same reset but no on-screen message.
            triggerNo = HitTriggerInt - 1;
        }
    }

    public IEnumerator gotoMainMenu()
    {
        // Loads level 3 asynchronously after 8 seconds; the returned operation is not waited on.
        yield return new WaitForSeconds(8f);
        Application.LoadLevelAsync(3);
    }

}
