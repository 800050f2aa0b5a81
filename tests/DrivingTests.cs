/*
 * Loads race 2 with steering and throttle options put into PlayerPrefs. It feeds touches in screen
 * pixels and tilt through Play.Do. It then checks Car_Controls' updateSteer, updateThrottle and
 * isBreakApplied, the control textures, whose positions are screen fractions, and the car's
 * velocity.
 */
using UnityEngine;
using Xunit;

// Driving with each control scheme and the brake, in a time-attack race at 480x320.
public class DrivingTests
{
	static Car_Controls Controls { get { return Play.Get<Car_Controls>("Car"); } }
	static Vector3 Local(Vector3 v) { return GameObject.Find("Car").transform.InverseTransformDirection(v); }
	/// <summary>
	/// Turned into the car's own frame, so z is forward speed whichever way the car faces.
	/// </summary>
	static Vector3 Velocity { get { return Local(Play.Get<Rigidbody>("Car").velocity); } }

	[Fact]
	public void WheelAndPaddlesDriveAndSteerTheCar()
	{
		Play.Race(2, "_kSteerOption", "12", "_kThrottleOption", "22");
		Assert.True(Play.Get<MeshRenderer>("Steering_Cube").enabled);
		Assert.True(Play.Get<GUITexture>("Throttle_Paddle_up").enabled);
		Play.Do("touch 440 240 0 0\nwait 0.5");
		Assert.Equal(1f, Play.Get<GUITexture>("Throttle_Paddle_up").color.a);
		// Half a second on the up paddle leaves the throttle near 0.5, not at full.
		Assert.InRange(Controls.updateThrottle(), 0.4f, 0.6f);
		Play.Do("wait 1.5");
		Assert.True(Velocity.z > 10);
		float yaw = GameObject.Find("Car").transform.eulerAngles.y;
		Play.Do("touch 200 300 -1 0\nwait 1");
		Assert.InRange(Controls.updateSteer(), -1f, -0.9f);
		Assert.InRange(GameObject.Find("Steering_Cube").transform.localEulerAngles.z, 29f, 33f);
		// LerpAngle with t 1 brings the new yaw to within 180 degrees of the old one, so a turn
		// from 2 to 350 degrees compares as -10 and passes.
		Assert.True(Mathf.LerpAngle(yaw, GameObject.Find("Car").transform.eulerAngles.y, 1) < yaw - 5);
		Play.Do("release\nwait 0.1");
		Assert.Equal(0f, Controls.updateSteer());
		Assert.Equal(0f, GameObject.Find("Steering_Cube").transform.localEulerAngles.z);
		Play.Do("touch 100 300 1 0\nwait 1");
		Assert.InRange(Controls.updateSteer(), 0.85f, 1f);
	}

	[Fact]
	public void PaddleDownThrottlesBackwards()
	{
		Play.Race(2, "_kSteerOption", "12", "_kThrottleOption", "22");
		Play.Do("touch 375 240 0 0\nwait 0.5");
		Assert.InRange(Controls.updateThrottle(), -0.6f, -0.4f);
		Assert.Equal(0.2f, Play.Get<GUITexture>("Throttle_Paddle_up").color.a);
	}

	[Fact]
	public void SticksFollowTheFingerInSteps()
	{
		Play.Race(2, "_kSteerOption", "11", "_kThrottleOption", "21");
		Assert.False(Play.Get<GUITexture>("Throttle_Paddle_up").enabled);
		Assert.False(Play.Get<GUITexture>("Break_Texture").enabled);
		Play.Do("touch 130 300 0 0\nwait 0.1");
		Assert.Equal(130 / 480f, GameObject.Find("SteerThumbTexture").transform.position.x, 3);
		// The steer value follows the finger in steps: x 130 gives 0.6, x 60 gives -0.75 and x 150
		// gives the full 1.
		Assert.Equal(0.6f, Controls.updateSteer());
		Play.Do("release\ntouch 60 300 0 0\nwait 0.1");
		Assert.Equal(-0.75f, Controls.updateSteer());
		Play.Do("release\ntouch 150 300 0 0\ntouch 420 120 0 0\nwait 1");
		Assert.Equal(1f, Controls.updateSteer());
		Assert.InRange(Controls.updateThrottle(), 0.7f, 0.8f);
		Assert.True(Velocity.z > 5);
		Play.Do("release\nwait 0.1");
		Assert.Equal(0.2f, GameObject.Find("SteerThumbTexture").transform.position.x);
		Assert.Equal(0.4f, GameObject.Find("ThrottleThumbTexture").transform.position.y);
		Assert.Equal(0f, Controls.updateThrottle(), 3);
	}

	[Fact]
	public void TiltSteersPastTheDeadZoneScaledBySensitivity()
	{
		Play.Race(2);
		PlayerPrefs.SetFloat("_kMotionSensor_steerValue", 0.5f);
		// With sensitivity 0.5, a y tilt of -0.02 falls in the dead zone and gives no steer, while
		// ±0.1 gives ∓0.25. The throttle follows z: -0.5 gives 0, -1 gives full ahead and 0 gives
		// full reverse.
		Play.Do("tilt 0 -0.02 -0.5\nwait 0.1");
		Assert.Equal(0f, Controls.updateSteer());
		Assert.Equal(0f, Controls.updateThrottle());
		Play.Do("tilt 0 -0.1 -1\nwait 0.1");
		Assert.Equal(0.25f, Controls.updateSteer(), 3);
		Assert.Equal(1f, Controls.updateThrottle());
		Play.Do("tilt 0 0.1 -1\nwait 0.1");
		Assert.Equal(-0.25f, Controls.updateSteer(), 3);
		Play.Do("tilt 0 0 0\nwait 0.1");
		Assert.Equal(-1f, Controls.updateThrottle());
		GUITexture brake = Play.Get<GUITexture>("Break_Texture");
		Assert.Equal(new Vector3(0.8f, 0.25f, 0), brake.transform.position);
		Assert.Equal(0f, brake.color.a);
		// -1 is SleepTimeout.NeverSleep.
		Assert.Equal(-1, Screen.sleepTimeout);
	}

	[Fact]
	public void SleepTimeoutIsOneWithoutBothTiltControls()
	{
		Play.Race(2, "_kSteerOption", "13", "_kThrottleOption", "22");
		Assert.Equal(1, Screen.sleepTimeout);
	}

	[Fact]
	public void BrakeSlowsTheCarToAStopWithOneOrTwoFingers()
	{
		Play.Race(2, "_kSteerOption", "12", "_kThrottleOption", "22");
		Play.Do("touch 440 240 0 0\nwait 2\nrelease\ntouch 322 291 0 0\nwait 0.1");
		Assert.True(Controls.isBreakApplied());
		Assert.Equal(1f, Play.Get<GUITexture>("Break_Texture").color.a);
		Play.Do("wait 2");
		Assert.Equal(0f, Velocity.z);
		Play.Do("release\ntouch 440 240 0 0\nwait 2");
		Assert.False(Controls.isBreakApplied());
		Assert.True(Velocity.z > 10);
		Play.Do("touch 322 291 0 0\nwait 0.1");
		Assert.True(Controls.isBreakApplied());
		// The brake still holds with a second finger on the throttle, but a touch elsewhere with
		// the throttle releases it.
		Play.Do("release\ntouch 322 291 0 0\ntouch 440 240 0 0\nwait 0.1");
		Assert.True(Controls.isBreakApplied());
		Play.Do("release\ntouch 200 150 0 0\ntouch 440 240 0 0\nwait 0.1");
		Assert.False(Controls.isBreakApplied());
	}
}
