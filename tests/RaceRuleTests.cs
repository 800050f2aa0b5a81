/*
 * Checks checkpoints and laps, the wrong-way text, the reset after a fall, and the time-attack and
 * countdown timers. Each test starts a race through Play, then drives it with enter, exit, collide
 * and tilt commands and reads the GUI texts and static race state. Lap drives one full lap for the
 * timer tests, and the hundredths packing from mathUtil is used to check the timer text.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The race rules: checkpoints and laps, wrong way, the fall reset, time attack and countdown.
public class RaceRuleTests
{
	/// <summary>
	/// Builds one batch that enters every checkpoint from 1 to Levels.Checkpoints in order, then
	/// enters and leaves the finish line, so the lap counts only if the order was kept. The
	/// collider defaults to the car's bottom.
	/// </summary>
	public static string Lap(string collider = "Collider_Bottom")
	{
		string commands = "";
		for (int i = 1; i <= Levels.Checkpoints; i++) commands += "enter " + collider + " " + i + "\n";
		return Play.Do(commands + "enter " + collider + " FinishLine\nexit " + collider + " FinishLine\nwait 0");
	}

	static Vector3 Velocity { get { return Play.Get<Rigidbody>("Car").velocity; } }

	[Fact]
	public void NewGameEnablesTheTimerTheStoredOptionNames()
	{
		Play.Race(2);
		Assert.True(Play.Get<TimerFunction1>("_TrackTimer").enabled);
		Assert.False(Play.Get<ReverseTimerScript1>("_TrackTimer").enabled);
		Play.Race(1);
		Assert.False(Play.Get<TimerFunction1>("_TrackTimer").enabled);
		Assert.True(Play.Get<ReverseTimerScript1>("_TrackTimer").enabled);
	}

	[Fact]
	public void CheckpointsAndTheFinishLineCountLaps()
	{
		Play.Race(0, "_kNumberOfLaps", "2");
		// The stored 2 is not what the race uses: with no arrow taps in the laps window the race
		// runs one lap, and a tap during the race changes nothing.
		Play.Do("tap 355 60");
		Assert.Equal("Lap: 1/1", Play.Text("_LapText"));
		Play.Race(0);
		Play.Do("wait 0");
		// totalLap is static, so here it reflects the race just started.
		Assert.Equal(1, TriggerScript.totalLap);
		Play.ToMenu();
		Play.Do("tap 80 100\ntap 200 150\ntap 355 60\ntap 200 150\ntap 450 40\nwait 0.2");
		Assert.Equal("Lap: 1/2", Play.Text("_LapText"));
		// After 42 checkpoints, with FinishedCollider entered at 22, the wrong-way text stays
		// empty and the collider still exists until checkpoint 43.
		for (int i = 1; i <= 42; i++) Play.Do("enter Collider_Bottom " + i + (i == 22 ? "\nenter Collider_Bottom FinishedCollider" : ""));
		Assert.Equal("", Play.Text("WrongWayText"));
		Assert.True(GameObject.Find("FinishedCollider"));
		Play.Do("enter Collider_Bottom 43\nwait 0");
		Assert.False(GameObject.Find("FinishedCollider"));
		Play.Do("enter Collider_Bottom 44\nenter Collider_Bottom FinishLine\nexit Collider_Bottom FinishLine\nwait 0");
		Assert.Equal("Lap: 2/2", Play.Text("_LapText"));
		Assert.False(TriggerScript.finishedLap);
	}

	[Fact]
	public void AFinishWithoutTheWholeLapCountsNothing()
	{
		Play.Race(0);
		// Crossing the finish with no checkpoints leaves the lap unchanged.
		Play.Do("enter Collider_Bottom FinishLine\nexit Collider_Bottom FinishLine\nwait 0");
		Assert.Equal("Lap: 1/1", Play.Text("_LapText"));
	}

	[Fact]
	public void WrongWayShowsInRedAndTheRightCheckpointOrTheRayClearsIt()
	{
		Play.Race(2);
		// Skipping straight to checkpoint 3 shows Wrong Way after a second.
		Play.Do("enter Collider_Bottom 3\nwait 1");
		Assert.Equal("Wrong Way", Play.Text("WrongWayText"));
		Assert.Equal(Color.red, Play.Get<GUIText>("WrongWayText").material.color);
		Play.Do("tilt 0 0 -1\nwait 0.5");
		Assert.Equal("Wrong Way", Play.Text("WrongWayText"));
		// Driving forward clears the text after 1.5 s but not after 0.5 s.
		Play.Do("wait 1");
		Assert.Equal("", Play.Text("WrongWayText"));
		Play.Do("tilt 0 0 -0.5\nenter Collider_Bottom 5\nwait 0");
		Assert.Equal("Wrong Way", Play.Text("WrongWayText"));
		// A second entry of checkpoint 5 clears the text.
		Play.Do("enter Collider_Bottom 5");
		Assert.Equal("", Play.Text("WrongWayText"));
	}

	[Fact]
	public void AFallOntoTheEndPlaneResetsTheCarAndTheCheckpoints()
	{
		Play.Race(2);
		Play.Do("enter Collider_Bottom 1\nenter Collider_Bottom 2\ntilt 0 -0.1 -1\nwait 2");
		Transform car = GameObject.Find("Car").transform;
		// Tipping the car to x 30 and z 80 checks that the reset zeroes those angles as well as
		// the position.
		car.rotation = Quaternion.Euler(30, car.eulerAngles.y, 80);
		Play.Do("tilt 0 0 -0.5\nwait 0.1\ncollide Car GameEndPlane");
		Assert.Equal(Levels.Track(-3), car.position);
		Assert.Equal(357f, car.eulerAngles.y, 1);
		Assert.Equal(0f, car.eulerAngles.x, 2);
		Assert.Equal(0f, car.eulerAngles.z, 2);
		Assert.Equal(Vector3.zero, Velocity);
		// The checkpoints are reset too, so the next one expected is 1 again.
		Assert.Equal("1", TriggerDirectioncheck.nextTriggerName);
		Play.Do("part Car GameEndPlane\nenter Collider_Bottom 1");
		Assert.Equal("", Play.Text("WrongWayText"));
	}

	[Fact]
	public void TimeAttackFasterLapSavesTheBestAndBrakes()
	{
		Play.Race(2);
		Play.Do("wait 2.5");
		// The timer stays blank for the first 2.5 seconds.
		Assert.Equal("", Play.Text("_TrackTimer"));
		Play.Do("tilt 0 0 -1\nwait 3");
		Assert.StartsWith("00:02:", Play.Text("_TrackTimer"));
		Lap();
		string time = Play.Text("_TrackTimer");
		Assert.True(TriggerScript.finishedLap);
		Assert.Equal(time, PlayerPrefs.GetString("_kBestTimeString"));
		// The best time is stored twice, as text and as the packed hundredths count.
		Assert.Equal(TimerFunction1.completedMilliSeconds, PlayerPrefs.GetInt("_kBestMilliSeconds"));
		Assert.True(Play.Get<Car_Controls>("Car").isBreakApplied());
		Play.Do("wait 3");
		Assert.Equal(time, Play.Text("_TrackTimer"));
		Assert.Equal(0f, Velocity.magnitude);
		// Back to the menu, then into a new timer race, where the stored best must show.
		Assert.Contains("level 3", Play.Do("tap 240 25\nwait 0\ntap 80 290\nwait 0.2"));
		Play.Go(false);
		Assert.Equal("Best: " + time, Play.Text("BestTimeText"));
	}

	[Fact]
	public void TimeAttackSlowerLapIsGameOver()
	{
		// A stored best of 150 hundredths, with its matching text, that this lap cannot beat.
		Play.ToMenu("_kTimerOption", "2", "_kBestMilliSeconds", "150");
		PlayerPrefs.SetString("_kBestTimeString", "00:01:50");
		Play.Go(false);
		Play.Do("wait 5");
		Lap();
		string time = Play.Text("_TrackTimer");
		Assert.True(Car.gameOver);
		Assert.False(TriggerScript.finishedLap);
		Assert.Equal("00:01:50", PlayerPrefs.GetString("_kBestTimeString"));
		Assert.True(Play.Get<Car_Controls>("Car").isBreakApplied());
		Play.Do("wait 1");
		Assert.Equal(time, Play.Text("_TrackTimer"));
	}

	[Fact]
	public void TimeAttackReadsWholeSecondsAndHundredths()
	{
		Play.Race(2);
		Play.Do("wait 3");
		for (int i = 0; i < 500; i++)
		{
			Play.Do("wait 0");
			Assert.Matches(new Regex("^00:(0[0-9]|1[0-9]):[0-9][0-9]$"), Play.Text("_TrackTimer"));
			// Packs the shown seconds and hundredths back into one count and compares it with the
			// timer's total, for example 00:07:25 gives 7 * 100 + 25 = 725.
			int hundredths = mathUtil.min_sec_ms_TO_total_ms(0, int.Parse(Play.Text("_TrackTimer").Substring(3, 2)), int.Parse(Play.Text("_TrackTimer").Substring(6)));
			Assert.Equal(TimerFunction1.completedMilliSeconds, hundredths);
		}
	}

	[Fact]
	public void CountdownRunsDownToZeroAndStaysThenTheCarBrakes()
	{
		Play.Race(1);
		Play.Do("wait 2.5");
		Assert.Equal("", Play.Text("_TrackTimer"));
		Play.Do("tilt 0 0 -1\nwait 3");
		Assert.StartsWith("00:42:", Play.Text("_TrackTimer"));
		string last = "00:45:00";
		float left = 45;
		for (int i = 0; i < 2000 && last != "00:00:00"; i++)
		{
			Play.Do("wait 0");
			string now = Play.Text("_TrackTimer");
			// Blank readings are tolerated only in the first 40 frames, before the countdown
			// shows.
			if (now == "" && i < 40) continue;
			Assert.True(Regex.IsMatch(now, "^00:[0-4][0-9]:[0-9]+$"), now);
			// For example 00:42:37 reads 42.37 s, and each frame must not exceed the one before it
			// beyond 0.001.
			float read = int.Parse(now.Substring(3, 2)) + int.Parse(now.Substring(6)) / 100f;
			Assert.True(read <= left + 1e-3f, now + " after " + last);
			left = read;
			last = now;
		}
		Assert.Equal("00:00:00", last);
		Play.Do("wait 0");
		// One frame after zero the brake must be on, and the car must then stay still.
		Assert.True(Play.Get<Car_Controls>("Car").isBreakApplied());
		Play.Do("wait 3");
		Assert.Equal("00:00:00", Play.Text("_TrackTimer"));
		Assert.Equal(0f, Velocity.magnitude);
	}
}
