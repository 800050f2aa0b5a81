/*
 * Turns touches into a steering value and a throttle value for an on-screen two-stick control.
 * Start sizes the two touch zones and the pixel limits from the screen size, then looks up the
 * four GUITexture objects by name. Each Update first shows or hides the stick graphics from saved
 * options. It then maps up to two touches onto the thumbs: a touched stick is brightened and its
 * thumb moved in viewport space, and an untouched stick is dimmed and its thumb reset. Finally
 * Update reads the thumb positions back into steerValue and throttleValue, which updateSteer and
 * updateThrottle return.
 */
using UnityEngine;

[System.Serializable]
public class inputControl_stick : MonoBehaviour
{
    /// <summary>
    /// Latest outputs, written at the end of each Update; both stay 0 until the first Update has
    /// run.
    /// </summary>
    float steerValue;
    float throttleValue;

    GameObject throttleThumb;
    GameObject steerThumb;
    GUITexture throttleThumbTexture;
    GUITexture throttleStickTexture;
    GUITexture steerThumbTexture;
    GUITexture steerStickTexture;

    /// <summary>
    /// Scratch values, used only inside Update to hold ScreenToViewportPoint results.
    /// </summary>
    Vector3 viewPtThrottle;
    Vector3 viewPtSteer;

    /// <summary>
    /// Touch zones in screen pixels with the origin at the bottom left. Start replaces these
    /// defaults, and a 480x320 screen gives these same rects.
    /// </summary>
    Rect ThrottleRect = new Rect(360, 0, 120, 320);
    Rect SteerRect = new Rect(0, 0, 300, 80);

    /// <summary>
    /// Pixel limits on touch positions. A thumb follows a touch only while the touch is strictly
    /// between min and max; a touch inside the zone but past a limit leaves the thumb where it was
    /// last put.
    /// </summary>
    float minSteerX = 35;
    float maxSteerX = 160;
    float minThrottleY = 45.5f;
    float maxThrottleY = 212.5f;

    /// <summary>
    /// Which stick the first of two touches drives. It keeps its previous value when the first
    /// touch is in neither zone.
    /// </summary>
    bool firstTouchOnSteerStick;

    public virtual void Start()
    {
        // The zones are sized first. The lookups below need objects named ThrottleThumbTexture,
        // SteerThumbTexture, ThrottleSliderTexture and SteerSliderTexture in the scene, or the
        // GetComponent calls are made on null.
        CalculateValuesFromCurrentScreenWidthAndHeight();

        throttleThumb = GameObject.Find("ThrottleThumbTexture");
        steerThumb = GameObject.Find("SteerThumbTexture");
        throttleThumbTexture = throttleThumb.GetComponent(typeof(GUITexture)) as GUITexture;
        throttleStickTexture =  GameObject.Find("ThrottleSliderTexture").GetComponent(typeof(GUITexture)) as GUITexture;
        steerThumbTexture = steerThumb.GetComponent(typeof(GUITexture)) as GUITexture;
        steerStickTexture =  GameObject.Find("SteerSliderTexture").GetComponent(typeof(GUITexture)) as GUITexture;
    }

    public virtual void CalculateValuesFromCurrentScreenWidthAndHeight()
    {
        float steerX;
        float steerY;
        float steerWidth;
        float steerHeight;

        float throttleX;
        float throttleY;
        float throttleWidth;
        float throttleHeight;

        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        // The steer zone is the left 62.5% of the width and the bottom 25% of the height. The
        // throttle zone is the right quarter at full height, so the zones never overlap. At
        // 480x320 this gives a 300x80 steer rect at the origin and a 120x320 throttle rect at x
        // 360.
        steerX = 0.0f * screenWidth;
        steerY = 0 * screenHeight;

        steerWidth = 0.625f * screenWidth;
        steerHeight = 0.25f * screenHeight;

        SteerRect = new Rect(steerX, steerY, steerWidth, steerHeight);

        throttleX = 0.75f * screenWidth;
        throttleY = 0.0f * screenHeight;
        throttleWidth = 0.25f * screenWidth;
        throttleHeight = 1.00f * screenHeight;

        ThrottleRect = new Rect(throttleX, throttleY, throttleWidth, throttleHeight);

        // At 480 wide the steer limits come to 35 and 160 pixels; at 320 high the throttle limits
        // come to 45 and 212.5.
        minSteerX = 0.072916664f * screenWidth;
        maxSteerX = 0.33333334f * screenWidth;
        minThrottleY = 0.140625f * screenHeight;
        maxThrottleY = 0.6640625f * screenHeight;
    }

    public virtual void Update()
    {
        // Run Action functions for textures
        toggleSteerStickTexture();
        toggleThrottleStickTexture();

        int nbTouches = Input.touchCount;

        // With no touch both thumbs return to rest, 0.4 of viewport height and 0.2 of viewport
        // width, which give throttle and steer values of 0.
        if(nbTouches <= 0)
        {
            // REINITIALIZE STICKS
            SetPositionY(throttleThumb, 0.4f);
            SetPositionX(steerThumb, 0.2f);

            SetAlpha(throttleThumbTexture, 0.2f);
            SetAlpha(throttleStickTexture, 0.2f);
            SetAlpha(steerThumbTexture, 0.2f);
            SetAlpha(steerStickTexture, 0.2f);
        }
        else if(nbTouches == 1)
        {
            // One touch: because the zones are disjoint, the stick it lands in follows it and the
            // other stick is dimmed and reset.
            for (int i = 0; i < nbTouches; i++)
            {
                Touch touch = Input.touches[0];

                if (ThrottleRect.Contains(touch.position))
                {
                    SetAlpha(throttleThumbTexture, 1);
                    SetAlpha(throttleStickTexture, 1);

                    // Convert screen position into viewport position for our thumbstick
                    viewPtThrottle = Camera.main.ScreenToViewportPoint(touch.position);

                    if(touch.position.y < maxThrottleY)
                    {
                        if(touch.position.y > minThrottleY)
                        {
                            SetPositionY(throttleThumb, viewPtThrottle.y);
                        }
                    }
                }
                else // Joystick position is out of the zone
                {
                    SetAlpha(throttleThumbTexture, 0.2f);
                    SetAlpha(throttleStickTexture, 0.2f);

                    SetPositionY(throttleThumb, 0.4f);
                }

                if (SteerRect.Contains(touch.position))
                {
                    SetAlpha(steerThumbTexture, 1);
                    SetAlpha(steerStickTexture, 1);

                    // Convert screen position into viewport position for our thumbstick
                    viewPtSteer = Camera.main.ScreenToViewportPoint(touch.position);
                    
                    if(touch.position.x < maxSteerX)
                    {
                        if(touch.position.x > minSteerX)
                        {
                            SetPositionX(steerThumb, viewPtSteer.x);
                        }
                    }
                }
                else // Joystick position is out of the zone
                {
                    SetAlpha(steerThumbTexture, 0.2f);
                    SetAlpha(steerStickTexture, 0.2f);

                    SetPositionX(steerThumb, 0.2f);
                }
            }
        }
        else if(nbTouches == 2)
        {
            // Two touches: the first touch drives the stick chosen by firstTouchOnSteerStick and
            // the second drives the other stick, so each stick is set from one touch.
            for (int i = 0; i < nbTouches; i++)
            {
                Touch firstTouch = Input.touches[0];
                Touch secondTouch = Input.touches[1];

                // When the first touch is in neither zone the flag keeps last frame's value, and
                // the stick assigned to that touch is reset below.
                if (SteerRect.Contains(firstTouch.position))
                {
                    firstTouchOnSteerStick = true;
                }
                else if (ThrottleRect.Contains(firstTouch.position))
                {
                    firstTouchOnSteerStick = false;
                }

                if (ThrottleRect.Contains(firstTouch.position) && !firstTouchOnSteerStick)
                {
                    SetAlpha(throttleThumbTexture, 1);
                    SetAlpha(throttleStickTexture, 1);

                    viewPtThrottle = Camera.main.ScreenToViewportPoint(firstTouch.position);

                    if(firstTouch.position.y < maxThrottleY)
                    {
                        if(firstTouch.position.y > minThrottleY)
                        {
                            SetPositionY(throttleThumb, viewPtThrottle.y);
                        }
                    }
                }
                else if(!firstTouchOnSteerStick)
                {
                    SetAlpha(throttleThumbTexture, 0.2f);
                    SetAlpha(throttleStickTexture, 0.2f);

                    SetPositionY(throttleThumb, 0.4f);
                }

                if (SteerRect.Contains(firstTouch.position) && firstTouchOnSteerStick)
                {
                    SetAlpha(steerThumbTexture, 1);
                    SetAlpha(steerStickTexture, 1);

                    viewPtSteer = Camera.main.ScreenToViewportPoint(firstTouch.position);
                    
                    if(firstTouch.position.x < maxSteerX)
                    {
                        if(firstTouch.position.x > minSteerX)
                        {
                            SetPositionX(steerThumb, viewPtSteer.x);
                        }
                    }
                }
                else if(firstTouchOnSteerStick)
                {
                    SetAlpha(steerThumbTexture, 0.2f);
                    SetAlpha(steerStickTexture, 0.2f);

                    SetPositionX(steerThumb, 0.2f);
                }

                // Second touch (the opposite)
                if (ThrottleRect.Contains(secondTouch.position) && firstTouchOnSteerStick)
                {
                    SetAlpha(throttleThumbTexture, 1);
                    SetAlpha(throttleStickTexture, 1);
                    
                    viewPtThrottle = Camera.main.ScreenToViewportPoint(secondTouch.position);

                    if(secondTouch.position.y < maxThrottleY)
                    {
                        if(secondTouch.position.y > minThrottleY)
                        {
                            SetPositionY(throttleThumb, viewPtThrottle.y);
                        }
                    }
                }
                else if(firstTouchOnSteerStick)
                {
                    SetAlpha(throttleThumbTexture, 0.2f);
                    SetAlpha(throttleStickTexture, 0.2f);

                    SetPositionY(throttleThumb, 0.4f);
                }

                if (SteerRect.Contains(secondTouch.position) && !firstTouchOnSteerStick)
                {
                    SetAlpha(steerThumbTexture, 1);
                    SetAlpha(steerStickTexture, 1);

                    // Convert screen position into viewport position for our thumbstick
                    viewPtSteer = Camera.main.ScreenToViewportPoint(secondTouch.position);

                    if(secondTouch.position.x < maxSteerX)
                    {
                        if(secondTouch.position.x > minSteerX)
                        {
                            SetPositionX(steerThumb, viewPtSteer.x);
                        }
                    }
                }
                else if(!firstTouchOnSteerStick)
                {
                    SetAlpha(steerThumbTexture, 0.2f);
                    SetAlpha(steerStickTexture, 0.2f);

                    SetPositionX(steerThumb, 0.2f);
                }
            }
        }


        // With more than two touches no branch above runs, so the thumbs hold their positions.
        // Here 1/5.0f is 0.2, the steer rest x, so rest gives 0. The allowed viewport x of about
        // 0.073 to 0.333 maps to about -0.70 to 0.73; a thumb at x 0.27 gives 0.385.
        steerValue = (steerThumb.transform.position.x-1/5.0f) * 5.5f;

        // Snap the steer value to fixed steps.
        if(steerValue >= 0.25f && steerValue < 0.3f ) steerValue = 0.35f;
        else if(steerValue >= 0.3f && steerValue < 0.4f ) steerValue = 0.6f;
        else if(steerValue >= 0.4f && steerValue < 0.5f ) steerValue = 0.75f;
        else if(steerValue >= 0.5f && steerValue < 0.6f ) steerValue = 0.85f;
        else if(steerValue >= 0.6f && steerValue < 1f ) steerValue = 1f;

        // This is a separate if, but the positive results of the chain above never fall in these
        // negative ranges, so a value is snapped at most once.
        if(steerValue <= -0.25f && steerValue > -0.3f ) steerValue = -0.35f;
        else if(steerValue <= -0.3f && steerValue > -0.4f ) steerValue = -0.6f;
        else if(steerValue <= -0.4f && steerValue > -0.5f ) steerValue = -0.75f;
        else if(steerValue <= -0.5f && steerValue > -0.6f ) steerValue = -0.85f;
        else if(steerValue <= -0.6f && steerValue > -1f ) steerValue = -1f;

        // Here 2/5.0f is 0.4, the throttle rest height. Viewport y from 0.140625 to 0.6640625
        // gives about -1.04 to 1.06, and the clamp below turns anything beyond 0.9 in size into
        // exactly 1 or -1.
        throttleValue = (throttleThumb.transform.position.y-2/5.0f) * 4;

        if(throttleValue > 0.9f ) throttleValue = 1;
        else if(throttleValue < -0.9f ) throttleValue = -1;
    }

    // Show or hide the steer and throttle slider and thumb textures according to the saved options.

    public virtual void toggleSteerStickTexture()
    {
        int kSteerOption;

        // A missing key is stored with the default 11, so the steer graphics show until another
        // value is saved. Any other value hides both textures, but hidden thumbs still move and
        // still feed steerValue.
        if(PlayerPrefs.HasKey("_kSteerOption")) kSteerOption = PlayerPrefs.GetInt("_kSteerOption"); else { kSteerOption = 11; PlayerPrefs.SetInt("_kSteerOption", 11); }
        
        if(kSteerOption == 11)
        {
            steerThumbTexture.enabled = true;
            steerStickTexture.enabled = true;
        }
        else
        {
            steerThumbTexture.enabled = false;
            steerStickTexture.enabled = false;
        }        
    }

    public virtual void toggleThrottleStickTexture()
    {
        int kThrottleOption;

        // Works the same way for the throttle graphics, with 21 as the default that shows them.
        if(PlayerPrefs.HasKey("_kThrottleOption")) kThrottleOption = PlayerPrefs.GetInt("_kThrottleOption"); else { kThrottleOption = 21; PlayerPrefs.SetInt("_kThrottleOption", 21); }
        
        if(kThrottleOption == 21)
        {
            throttleThumbTexture.enabled = true;
            throttleStickTexture.enabled = true;
        }
        else
        {
            throttleThumbTexture.enabled = false;
            throttleStickTexture.enabled = false;
        }        
    }

    /// <summary>
    /// Returns the value from the last Update without recomputing it. Whether that is this frame's
    /// value or the previous one depends on whether the caller runs before or after this Update.
    /// </summary>
    public virtual float updateSteer()
    {
        return steerValue;
    }

    public virtual float updateThrottle()
    {
        return throttleValue;
    }

    static void SetPositionX(GameObject target, float x)
    {
        // Vector3 is a struct, so the changed copy must be assigned back to transform.position to
        // take effect.
        Vector3 position = target.transform.position;
        position.x = x;
        target.transform.position = position;
    }

    static void SetPositionY(GameObject target, float y)
    {
        Vector3 position = target.transform.position;
        position.y = y;
        target.transform.position = position;
    }

    static void SetAlpha(GUITexture texture, float alpha)
    {
        // Color is also a struct. Only alpha is replaced, so the texture keeps its tint.
        Color color = texture.color;
        color.a = alpha;
        texture.color = color;
    }
}
