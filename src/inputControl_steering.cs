/*
 * Turns touch input into a steering value and a throttle value, which other code reads through
 * updateSteer and updateThrottle. Start must run first: it caches this object's starting rotation
 * and looks up the paddle and brake textures by name. Each Update re-applies the PlayerPrefs
 * display options, rebuilds the wheel's touch rectangle from the screen width, and then branches
 * on the touch count. The wheel is this object's own transform, rotated about local z, and steer
 * is derived from that rotation. Throttle ramps through lerpAmt between minVal and maxVal and is
 * negated for the down paddle.
 */
using System;
using UnityEngine;

[Serializable]
public class inputControl_steering:MonoBehaviour
{
   private Vector3 orig_pos;
   /// <summary>
   /// Restored by reset_Steering whenever the wheel is released, so it must be captured in Start
   /// before any rotation happens.
   /// </summary>
   private Quaternion orig_rot;
   /// <summary>
   /// Kept within -1..1 by the clamps in Update: drags one way give a value in -1..0 and drags the
   /// other way give 0..1.
   /// </summary>
   private float steer;
   private float xMove1;
   private float xMove;
   private GUITexture PaddleDown;
   private GUITexture PaddleUp;
   private GUITexture BreakTexture;
   private float throttle_power;
   /// <summary>
   /// Ramp position, reset to 0 by reset_Throttle. It stops growing once above 1, and Mathf.Lerp
   /// clamps its t to 0..1, so throttle saturates at maxVal.
   /// </summary>
   private float lerpAmt;
   /// <summary>
   /// Seconds the ramp takes to reach maxVal. If it is zero, the float division gives infinity,
   /// Lerp clamps that, and the throttle jumps straight to maxVal.
   /// </summary>
   public float timeToMove;
   public float minVal;
   public float maxVal;
   /// <summary>
   /// Overwritten every Update, so a value set in the Inspector has no lasting effect.
   /// </summary>
   public Rect myRect;
   private Touch touch;
   private Touch touch2;
   private int i;
   /// <summary>
   /// Carries over between frames and changes only when the first touch lands on the wheel or on a
   /// paddle.
   /// </summary>
   private bool firstTouchOnWheel;

   public virtual void Start()
   {
      orig_pos = transform.localPosition;
      orig_rot = transform.localRotation;
      steer = 0;
      throttle_power = 0;
      lerpAmt = 0;
      // Each named scene object must exist, otherwise this lookup throws before the component can
      // be read.
      PaddleDown = (GUITexture)GameObject.Find("Throttle_Paddle_down").GetComponent(typeof(GUITexture));
      PaddleUp = (GUITexture)GameObject.Find("Throttle_Paddle_up").GetComponent(typeof(GUITexture));
      BreakTexture = (GUITexture)GameObject.Find("Break_Texture").GetComponent(typeof(GUITexture));
   }

   public virtual void Update()
   {
      Color paddle_down_color;
      Color paddle_up_color;
      Color paddle_down_color_0;
      Color paddle_up_color_0;
      Color paddle_down_color_1;
      Color paddle_up_color_1;
      Color paddle_down_color_2;
      Color paddle_up_color_2;
      toggleSteeringRenderer();
      togglePaddleControls();
      // Screen-pixel rectangle with a bottom-left origin, the same convention Touch.position uses.
      // For example, at a width of 1280 it starts at x 20 (integer division), is about 621 wide
      // and about 241 tall.
      myRect = new Rect(Screen.width / 64, 0, Screen.width / 2.06F, Screen.width / 5.3F);
      int i_count = Input.touchCount;
      // With no fingers down, both controls reset and both paddles dim to alpha 0.2.
      if (i_count <= 0)
      {
         reset_Steering();
         reset_Throttle();
         paddle_down_color = PaddleDown.color;
         paddle_down_color.a = 0.2f;
         PaddleDown.color = paddle_down_color;
         paddle_up_color = PaddleUp.color;
         paddle_up_color.a = 0.2f;
         PaddleUp.color = paddle_up_color;
      }
       else
         if (i_count == 1)
         {
            i = 0;
            // With one touch the loop runs once, and it always reads touches[0].
            while (i < i_count)
            {
               touch = Input.touches[0];
               if (PaddleDown.HitTest(touch.position) || PaddleUp.HitTest(touch.position))
               {
                  // The down branch stores a negated value. With positive minVal and maxVal, this
                  // guard therefore only stops the up branch once throttle passes 1.
                  if (PaddleDown.HitTest(touch.position) && !(throttle_power > 1))
                  {
                     paddle_down_color_0 = PaddleDown.color;
                     paddle_down_color_0.a = 1;
                     PaddleDown.color = paddle_down_color_0;
                     paddle_up_color_0 = PaddleUp.color;
                     paddle_up_color_0.a = 0.2f;
                     PaddleUp.color = paddle_up_color_0;
                     if (!(lerpAmt > 1))
                        lerpAmt += Time.deltaTime / timeToMove;
                     // Worked example: minVal 0, maxVal 1, timeToMove 2 and deltaTime 0.02 add
                     // 0.01 per frame, so after 50 frames throttle is -0.5. Both paddles share
                     // lerpAmt, so switching paddles keeps the ramp progress and only flips the
                     // sign.
                     throttle_power = Mathf.Lerp(minVal, maxVal, lerpAmt);
                     throttle_power = -throttle_power;
                  }
                  if (PaddleUp.HitTest(touch.position) && !(throttle_power > 1))
                  {
                     paddle_down_color_1 = PaddleDown.color;
                     paddle_down_color_1.a = 0.2f;
                     PaddleDown.color = paddle_down_color_1;
                     paddle_up_color_1 = PaddleUp.color;
                     paddle_up_color_1.a = 1;
                     PaddleUp.color = paddle_up_color_1;
                     if (!(lerpAmt > 1))
                        lerpAmt += Time.deltaTime / timeToMove;
                     throttle_power = Mathf.Lerp(minVal, maxVal, lerpAmt);
                  }
               }
                else
               {
                  // A single touch away from both paddles dims them and drops the throttle back to
                  // zero.
                  paddle_down_color_2 = PaddleDown.color;
                  paddle_down_color_2.a = 0.2f;
                  PaddleDown.color = paddle_down_color_2;
                  paddle_up_color_2 = PaddleUp.color;
                  paddle_up_color_2.a = 0.2f;
                  PaddleUp.color = paddle_up_color_2;
                  reset_Throttle();
               }
               if (myRect.Contains(touch.position))
               {
                  // A negative x delta turns the wheel positively about z. It is allowed only
                  // while the Euler angle is above 280 or below 30, and since the angle wraps at
                  // 360, turning stops once it reaches 30.
                  if (!(touch.deltaPosition.x >= 0))
                     if (transform.localEulerAngles.z > 280 || !(transform.localEulerAngles.z >= 30))
                     {
                        // The drag length is capped to 0.01..0.04, so each frame turns the wheel
                        // by 1 to 4 degrees whatever the drag speed.
                        xMove1 = Mathf.Clamp(touch.deltaPosition.magnitude, 0.01f, 0.04f);
                        transform.Rotate(0, 0, 100 * xMove1);
                        // Uses the z component of the rotation quaternion, scaled and then clamped
                        // to this direction's half of the range.
                        steer = Mathf.Clamp(3.76f * transform.localRotation.z, -1, 0);
                     }
                  if (!(touch.deltaPosition.x <= 0))
                     if (transform.localEulerAngles.z > 330 || !(transform.localEulerAngles.z >= 32))
                     {
                        xMove = Mathf.Clamp(touch.deltaPosition.magnitude, 0.01f, 0.04f);
                        transform.Rotate(0, 0, -100 * xMove);
                        steer = Mathf.Clamp(3.55f * transform.localRotation.z, 0, 1);
                     }
               }
                else
               {
                  // A touch outside the wheel snaps it back to its starting rotation and zeroes
                  // steer.
                  reset_Steering();
               }
               i++;
            }
         }
          else
            if (i_count == 2)
            {
               i = 0;
               // i grows by 2, so the loop body runs once per frame, handling touches[0] and
               // touches[1] together.
               while (i < i_count)
               {
                  touch = Input.touches[0];
                  touch2 = Input.touches[1];
                  // If the first touch is on neither the wheel nor a paddle, the previous frame's
                  // value stays in force.
                  if (myRect.Contains(touch.position))
                     firstTouchOnWheel = true;
                   else
                     if (PaddleDown.HitTest(touch.position) || PaddleUp.HitTest(touch.position))
                        firstTouchOnWheel = false;
                  // && binds tighter than ||, so a down-paddle hit enters this block whatever
                  // firstTouchOnWheel is. Only the up-paddle test depends on it.
                  if (PaddleDown.HitTest(touch.position) || PaddleUp.HitTest(touch.position) && !firstTouchOnWheel)
                  {
                     if (PaddleDown.HitTest(touch.position) && !(throttle_power > 1))
                     {
                        paddle_down_color_0 = PaddleDown.color;
                        paddle_down_color_0.a = 1;
                        PaddleDown.color = paddle_down_color_0;
                        paddle_up_color_0 = PaddleUp.color;
                        paddle_up_color_0.a = 0.2f;
                        PaddleUp.color = paddle_up_color_0;
                        if (!(lerpAmt > 1))
                           lerpAmt += Time.deltaTime / timeToMove;
                        throttle_power = Mathf.Lerp(minVal, maxVal, lerpAmt);
                        throttle_power = -throttle_power;
                     }
                     if (PaddleUp.HitTest(touch.position) && !(throttle_power > 1))
                     {
                        paddle_down_color_1 = PaddleDown.color;
                        paddle_down_color_1.a = 0.2f;
                        PaddleDown.color = paddle_down_color_1;
                        paddle_up_color_1 = PaddleUp.color;
                        paddle_up_color_1.a = 1;
                        PaddleUp.color = paddle_up_color_1;
                        if (!(lerpAmt > 1))
                           lerpAmt += Time.deltaTime / timeToMove;
                        throttle_power = Mathf.Lerp(minVal, maxVal, lerpAmt);
                     }
                  }
                   else
                     if (!firstTouchOnWheel)
                        reset_Throttle();
                  // While steering with the first finger, the per-frame cap is 0.03 and the
                  // factors are 2.76 and 2.55, smaller than in the single-touch case.
                  if (myRect.Contains(touch.position) && firstTouchOnWheel)
                  {
                     if (!(touch.deltaPosition.x >= 0))
                        if (transform.localEulerAngles.z > 280 || !(transform.localEulerAngles.z >= 30))
                        {
                           xMove1 = Mathf.Clamp(touch.deltaPosition.magnitude, 0.01f, 0.03f);
                           transform.Rotate(0, 0, 100 * xMove1);
                           steer = Mathf.Clamp(2.76f * transform.localRotation.z, -1, 0);
                        }
                     if (!(touch.deltaPosition.x <= 0))
                        if (transform.localEulerAngles.z > 330 || !(transform.localEulerAngles.z >= 32))
                        {
                           xMove = Mathf.Clamp(touch.deltaPosition.magnitude, 0.01f, 0.03f);
                           transform.Rotate(0, 0, -100 * xMove);
                           steer = Mathf.Clamp(2.55f * transform.localRotation.z, 0, 1);
                        }
                  }
                   else
                     if (firstTouchOnWheel)
                        reset_Steering();
                  // The same precedence applies here: a down-paddle hit by the second touch enters
                  // even when firstTouchOnWheel is false.
                  if (PaddleDown.HitTest(touch2.position) || PaddleUp.HitTest(touch2.position) && firstTouchOnWheel)
                  {
                     if (PaddleDown.HitTest(touch2.position) && !(throttle_power > 1))
                     {
                        paddle_down_color_1 = PaddleDown.color;
                        paddle_down_color_1.a = 1;
                        PaddleDown.color = paddle_down_color_1;
                        paddle_up_color_1 = PaddleUp.color;
                        paddle_up_color_1.a = 0.2f;
                        PaddleUp.color = paddle_up_color_1;
                        if (!(lerpAmt > 1))
                           lerpAmt += Time.deltaTime / timeToMove;
                        throttle_power = Mathf.Lerp(minVal, maxVal, lerpAmt);
                        throttle_power = -throttle_power;
                     }
                     if (PaddleUp.HitTest(touch2.position) && !(throttle_power > 1))
                     {
                        paddle_down_color_2 = PaddleDown.color;
                        paddle_down_color_2.a = 0.2f;
                        PaddleDown.color = paddle_down_color_2;
                        paddle_up_color_2 = PaddleUp.color;
                        paddle_up_color_2.a = 1;
                        PaddleUp.color = paddle_up_color_2;
                        if (!(lerpAmt > 1))
                           lerpAmt += Time.deltaTime / timeToMove;
                        throttle_power = Mathf.Lerp(minVal, maxVal, lerpAmt);
                     }
                  }
                   else
                     if (firstTouchOnWheel)
                        reset_Throttle();
                  // When the second finger steers, it uses the single-touch caps and factors.
                  if (myRect.Contains(touch2.position) && !firstTouchOnWheel)
                  {
                     if (!(touch2.deltaPosition.x >= 0))
                        if (transform.localEulerAngles.z > 280 || !(transform.localEulerAngles.z >= 30))
                        {
                           xMove1 = Mathf.Clamp(touch2.deltaPosition.magnitude, 0.01f, 0.04f);
                           transform.Rotate(0, 0, 100 * xMove1);
                           steer = Mathf.Clamp(3.76f * transform.localRotation.z, -1, 0);
                        }
                     if (!(touch2.deltaPosition.x <= 0))
                        if (transform.localEulerAngles.z > 330 || !(transform.localEulerAngles.z >= 32))
                        {
                           xMove = Mathf.Clamp(touch2.deltaPosition.magnitude, 0.01f, 0.04f);
                           transform.Rotate(0, 0, -100 * xMove);
                           steer = Mathf.Clamp(3.55f * transform.localRotation.z, 0, 1);
                        }
                  }
                   else
                     if (!firstTouchOnWheel)
                        reset_Steering();
                  // Steps past both touches so the loop ends after one pass.
                  i += 2;
               }
            }
   }

   /// <summary>
   /// Runs every frame, so a changed option takes effect on the next frame. A missing key is
   /// written as 11, and only 12 shows the wheel renderer.
   /// </summary>
   public virtual void toggleSteeringRenderer()
   {
      int steeringOption;
      if (PlayerPrefs.HasKey("_kSteerOption"))
         steeringOption = PlayerPrefs.GetInt("_kSteerOption");
       else
      {
         steeringOption = 11;
         PlayerPrefs.SetInt("_kSteerOption", 11);
      }
      if (steeringOption == 12)
         renderer.enabled = true;
       else
         renderer.enabled = false;
   }

   /// <summary>
   /// Same scheme as the steering option: a missing key is stored as 21, and only 22 enables both
   /// paddle textures.
   /// </summary>
   public virtual void togglePaddleControls()
   {
      int paddleOption;
      if (PlayerPrefs.HasKey("_kThrottleOption"))
         paddleOption = PlayerPrefs.GetInt("_kThrottleOption");
       else
      {
         paddleOption = 21;
         PlayerPrefs.SetInt("_kThrottleOption", 21);
      }
      if (paddleOption == 22)
      {
         PaddleDown.enabled = true;
         PaddleUp.enabled = true;
      }
       else
      {
         PaddleDown.enabled = false;
         PaddleUp.enabled = false;
      }
   }

   /// <summary>
   /// Called when the wheel has no touch. It undoes all rotation applied in Update, not just the
   /// last step.
   /// </summary>
   public virtual void reset_Steering()
   {
      transform.localRotation = orig_rot;
      steer = 0;
   }

   /// <summary>
   /// Clearing lerpAmt as well means the next paddle press ramps up from minVal again.
   /// </summary>
   public virtual void reset_Throttle()
   {
      throttle_power = 0;
      lerpAmt = 0;
   }

   /// <summary>
   /// Returns the value set in the latest Update, in -1..1, or 0 after a reset.
   /// </summary>
   public virtual float updateSteer()
   {
      return steer;
   }

   /// <summary>
   /// Negative while the down paddle is held and positive while the up paddle is held.
   /// </summary>
   public virtual float updateThrottle()
   {
      return throttle_power;
   }
}
