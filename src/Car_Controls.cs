/*
 * Reads the player's chosen steering and throttle schemes from PlayerPrefs every frame and turns
 * them into steer, throttle and brake values that other code pulls through updateSteer,
 * updateThrottle and isBreakApplied. Start must run before Update because it looks up the
 * Steering_Cube components, the brake texture and, outside AI mode, the timer text that Update
 * reads. Each Update refreshes the settings, computes steer and throttle from the selected source
 * (input axes or stick component, the inputControl_steering component, or the accelerometer), then
 * either forces the brake on when the race has ended or derives it from touches on the brake
 * texture. While hideAllControls is true, Update only hides HUD objects and stops refreshing
 * input.
 */
using UnityEngine;
using System;

[Serializable]
public class Car_Controls : MonoBehaviour
{
    /// <summary>
    /// When true, steering scheme 11 and throttle scheme 21 read the inputControl_stick component;
    /// when false they use the Horizontal and Vertical input axes, or 0 when those axes are idle.
    /// </summary>
    public bool useIphoneControls = true;
    bool isAndroid;

    inputControl_steering obj_icSteer;
    inputControl_stick obj_icStick;
    /// <summary>
    /// carThrottle and carSteer hold the latest computed values; the getters at the end of the
    /// class return them unchanged between frames.
    /// </summary>
    float carThrottle;
    float carSteer;
    bool breakStatus;
    GUITexture breakTexture;

    /// <summary>
    /// These starting codes are replaced on the first Update by GetDataFromPlayerPrefs, which falls
    /// back to 12 and 22 when no preference is stored.
    /// </summary>
    int steerControl_int = 13;
    int throttleControl_int = 22;
    /// <summary>
    /// Multipliers applied after the motion inputs are clamped, so values above 1 can push steer or
    /// throttle beyond the -1 to 1 range.
    /// </summary>
    float motionSensor_steerValue;
    float motionSensor_throttleValue;
    /// <summary>
    /// Remembers, across frames, which of two touches is treated as the brake finger in checkBreak.
    /// </summary>
    bool firstTouchOnBreak;
    public bool hideAllControls;

    bool isPlayingAIMode;

    public virtual void Awake()
    {
        // Scene indices 6 and above count as AI mode, where no timer text is looked up and Update
        // skips the timer-based stop.
        if(Application.loadedLevel >= 6)
            isPlayingAIMode = true;
        else 
            isPlayingAIMode = false;
    }

    GUIText timeText;
    public virtual void Start()
    {
        // timeText stays null in AI mode; Update only reads it in the non-AI branch.
        if(!isPlayingAIMode)
            timeText = GameObject.Find("_TrackTimer").GetComponent<GUIText>();
        ///for checking of break done when timer state is "stop" && "time is 00:00:00"
        
        isAndroid = false;
        checkPlatform();
        hideAllControls = false;
        // Both input components are taken from the same Steering_Cube object; if either object or
        // component is missing, the matching scheme fails when Update calls into it.
        obj_icSteer = (inputControl_steering) GameObject.Find("Steering_Cube").GetComponent(typeof(inputControl_steering));
        obj_icStick = (inputControl_stick) GameObject.Find("Steering_Cube").GetComponent(typeof(inputControl_stick));
        // The brake texture is used every frame by GetDataFromPlayerPrefs and checkBreak.
        breakTexture = (GUITexture) GameObject.Find("Break_Texture").GetComponent(typeof(GUITexture));
    }

    public virtual void checkPlatform()
    {
        if (PlayerPrefs.HasKey("_kIsPlayerAndroid"))
        {
            // Only a stored 1 sets isAndroid; any other stored value gives false, and a missing
            // key leaves the false set in Start.
            if (PlayerPrefs.GetInt("_kIsPlayerAndroid") == 1)
            {
                isAndroid = true;
            }
            else
            {
                isAndroid = false;
            }
        }
    }

    bool isTimeZero;
    public virtual void Update()
    {
        // Once controls are hidden, steer, throttle and brake are no longer recomputed, so the
        // getters keep returning their last values.
        if(hideAllControls)
            hideControls();
        else
        {
            ///Logic to stop the car when It has to
            GetDataFromPlayerPrefs();
            // Preferences are read before the scheme switches run, so a changed setting takes
            // effect in the same frame.
            getSteerControl();
            getThrottleControls();

            if (isPlayingAIMode)
            {
                if (Car.gameOver || TriggerScript.finishedLap)
                    stopCarWithBreakingOnGameEnd();
                else
                    checkBreak();
            }
            else
            {
                // Outside AI mode the brake is forced when the timer text is exactly "00:00:00"
                // with _kTimerOption set to 1, or when the game is over or the lap is finished.
                if ((timeText.text == "00:00:00" && PlayerPrefs.GetInt("_kTimerOption") == 1) || (Car.gameOver || TriggerScript.finishedLap))
                    stopCarWithBreakingOnGameEnd();
                else
                    checkBreak();
            }  
        }
    }

    /// <summary>
    /// Runs every frame; a missing key gets its default written back, so later frames take the
    /// stored branch.
    /// </summary>
    public virtual void GetDataFromPlayerPrefs()
    {
        //steeerOption
        if (PlayerPrefs.HasKey("_kSteerOption"))
            steerControl_int = PlayerPrefs.GetInt("_kSteerOption");
        else
        {
            //when unset then change to default
            steerControl_int = 12;
            PlayerPrefs.SetInt("_kSteerOption", 12);
        }

        //throttleOption
        if (PlayerPrefs.HasKey("_kThrottleOption"))
            throttleControl_int = PlayerPrefs.GetInt("_kThrottleOption");
        else
        {
            //when unset then change to default
            throttleControl_int = 22;
            PlayerPrefs.SetInt("_kThrottleOption", 22);
        }

        //motion
        if(PlayerPrefs.HasKey("_kMotionSensor_steerValue"))
            motionSensor_steerValue = PlayerPrefs.GetFloat("_kMotionSensor_steerValue");
        else
        {
            //when unset then change to default
            motionSensor_steerValue = 1.0f;
            PlayerPrefs.SetFloat("_kMotionSensor_steerValue", 1.0f);
        }
        //motion
        if(PlayerPrefs.HasKey("_kMotionSensor_throttleValue"))
            motionSensor_throttleValue = PlayerPrefs.GetFloat("_kMotionSensor_throttleValue");        
        else
        {
            //when unset then change to default
            motionSensor_throttleValue = 1.0f;
            PlayerPrefs.SetFloat("_kMotionSensor_throttleValue", 1.0f);
        }        

        // The brake texture is disabled only for throttle scheme 21 and enabled for every other
        // code.
        if (throttleControl_int == 21)
            breakTexture.enabled = false;
        else
            breakTexture.enabled = true;
    }        

    public virtual void getSteerControl()
    {
        // A code other than 11, 12 or 13 leaves carSteer at its previous value.
        switch (steerControl_int)
        {
            case 11: //arrow
                if (useIphoneControls)
                    carSteer = obj_icStick.updateSteer();
                else if (Input.GetAxis("Horizontal") != 0)
                    carSteer = Input.GetAxis("Horizontal");
                else
                    carSteer = 0;
                break;
            case 12: //steering
                carSteer = obj_icSteer.updateSteer();                    
                break;
            case 13: //Motion
                CalculateMotionSteerInput();
                break;
        }
    }

    float carSteerMotion;
    public float iPhoneTILT = 0.0f;
    public float iPhoneTiltClamped = 0.0f;
    public float iPhoneTiltSmoothed = 0.0f;
    public float iPhoneTiltNormalised = 0.0f;
    public float iPhoneTiltSmoothing = 0.0f;
    public float TiltLimit = 1.0f; 
    private float TiltVelocity = 0.1F;
    private float TiltLowerLimit = -1f;
    float motionSenstivity=0.5f;
    public virtual void CalculateMotionSteerInput()
    {
        iPhoneTILT = -Input.acceleration.y;
        // TiltLimit must be nonzero, since normalising divides by it.
        TiltLowerLimit = -TiltLimit;
        // Constrain data so we can't breach these limits
        iPhoneTiltClamped = Mathf.Clamp(iPhoneTILT, TiltLowerLimit, TiltLimit);
        // Smooth Damping effect for going towards desired angle
        iPhoneTiltSmoothed = Mathf.SmoothDamp(iPhoneTiltSmoothed, iPhoneTiltClamped, ref TiltVelocity, iPhoneTiltSmoothing);
        // Normalise to -1 and +1
        iPhoneTiltNormalised = iPhoneTiltSmoothed * (1 / TiltLimit);
        // Example with TiltLimit 1 and a multiplier of 1: a smoothed tilt of 0.1 gives 0.5, which
        // passes the deadzone; 0.02 gives 0.1 and is zeroed. The deadzone is checked after the
        // multiplier, so a smaller motionSensor_steerValue widens the effective deadzone.
        carSteer = iPhoneTiltNormalised * 5;
        carSteer = Mathf.Clamp(carSteer,-1,1);
        carSteer *= motionSensor_steerValue;

        //Check like deadzone and if not exceeded then make value 0
        if (!(Mathf.Abs(carSteer) > 0.15f))
            carSteer = 0;
    }

    public virtual void CalculateMotionThrottleInput()
    {
        // Example: z = -0.75 gives 4 × 0.25 = 1, z = -0.5 gives 0, and z = -0.25 gives -1, so the
        // full range spans half a unit of z before the multiplier is applied.
        carThrottle = Mathf.Clamp(4.0f * (-Input.acceleration.z - 0.5f), -1.0f, 1.0f);
        carThrottle *= motionSensor_throttleValue; 
    }
                
    public virtual void getThrottleControls()
    {
        // A code other than 21, 22 or 23 leaves carThrottle unchanged.
        switch (throttleControl_int)
        {
            case 21: //butt
                if (useIphoneControls)
                    carThrottle = obj_icStick.updateThrottle();
                else if (Input.GetAxis("Vertical") != 0)
                    carThrottle = Input.GetAxis("Vertical");
                else
                    carThrottle = 0;
                break;
            case 22: //steering
                carThrottle = obj_icSteer.updateThrottle();                
                break;
            case 23: //Motion
                CalculateMotionThrottleInput();
                break;
        }
    }

    public virtual void checkBreak()
    {
        int numOfTouches;
        int i;
        Touch touch,touch1;  
        //show break,when throttle buttons chosen

        if (throttleControl_int == 23)
        {
            // For scheme 23 the brake area is enlarged and moved, with alpha 0 so it stays
            // invisible while still being hit-tested.
            breakTexture.transform.position = new Vector3(0.8f, 0.25f, 0);
            breakTexture.transform.localScale = new Vector3(0.5f, 0.55f, 1);

            breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 0);
        }
        else
        {
            breakTexture.transform.position = new Vector3(0.67f, 0.09f , 0);
            breakTexture.transform.localScale = new Vector3(0.11f, 0.15f, 1);    

            breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 0.2f);
        }
        
        
        // With no touches the brake is released and the texture returns to its dim alpha.
        numOfTouches = Input.touchCount;
        if (numOfTouches <= 0) //no touch
        {
            breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 0.2f);
            breakStatus = false;
        }
        else if (numOfTouches == 1)
        {
            // The body reads touches[0] directly, so this one-iteration loop only tests the single
            // touch.
            for (i = 0; i < numOfTouches; i++)
            {
                touch = Input.touches[0];
                if (breakTexture.HitTest(touch.position))
                {                 
                    breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 1);
                    breakStatus = true;
                }
                else
                {
                    breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 0.2f);
                    breakStatus = false;
                }
            }
        }
        else if (numOfTouches == 2) //two touches
        {
            for (i = 0; i < numOfTouches; i++)
            {
                touch = Input.touches[0];
                touch1 = Input.touches[1];
                // Touch 0 on the brake makes it the brake finger; otherwise touch 1 on the brake
                // makes touch 1 the brake finger; if neither is on it, the choice from earlier
                // frames is kept. Example: touch 0 on the throttle and touch 1 on the brake sets
                // false, so touch 1 turns the brake on. Three or more touches match no branch and
                // leave breakStatus as it was.
                if (breakTexture.HitTest(touch.position))
                    firstTouchOnBreak = true;
                else if (breakTexture.HitTest(touch1.position))
                    firstTouchOnBreak = false;

                if (breakTexture.HitTest(touch.position) && firstTouchOnBreak)
                {
                    breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 1);
                    breakStatus = true;
                }
                else if(firstTouchOnBreak)
                {
                    breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 0.2f);
                    breakStatus = false;
                }

                if (breakTexture.HitTest(touch1.position) && !firstTouchOnBreak)
                {
                    breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 1);
                    breakStatus = true;
                }
                else if (!firstTouchOnBreak)
                {
                    breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 0.2f);
                    breakStatus = false;
                }
                
            }

        }

        // For scheme 23 this overrides any highlight set above, so the brake stays invisible while
        // breakStatus is still set.
        if (throttleControl_int == 23)
        {
            breakTexture.color = new Color(breakTexture.color.r, breakTexture.color.g, breakTexture.color.b, 0);
        }
    }

    /// <summary>
    /// Called every frame while hideAllControls is true; each of the first eleven objects must
    /// exist, while the two map objects are checked for existence first.
    /// </summary>
    public virtual void hideControls()
    {
        GameObject.Find("FlickArea").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("Pause_Texture").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("Break_Texture").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("NOS_GUI").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("Throttle_Paddle_down").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("Throttle_Paddle_up").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("SteerSliderTexture").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("SteerThumbTexture").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("ThrottleSliderTexture").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("ThrottleThumbTexture").GetComponent<GUITexture>().enabled = false;
        GameObject.Find("Steering_Cube").GetComponent<MeshRenderer>().enabled = false;

        Debug.Log("In-Hide Controls");
        if(GameObject.Find("MAPOBJ_Player"))
            GameObject.Find("MAPOBJ_Player").renderer.enabled  = false;
        if(GameObject.Find("MAPOBJ_GUI_Track"))
            GameObject.Find("MAPOBJ_GUI_Track").guiTexture.enabled = false;
    }    

    /// <summary>
    /// Only forces the brake on; carThrottle is left as computed.
    /// </summary>
    public virtual void stopCarWithBreakingOnGameEnd()
    {
        breakStatus = true;
    }

    /// <summary>
    /// Returns the brake state set during the latest Update.
    /// </summary>
    public virtual bool isBreakApplied()
    {
        return breakStatus;
    }

    public virtual float updateThrottle()
    {
        return carThrottle;
    }
    
    public virtual float updateSteer()
    {
        return carSteer;
    }
}
