/*
 * Checks the pause menu and the in-race options by tapping during a race. It reads the behaviours
 * on _ScriptsObject, the car's Car component, Time.timeScale and MediaPlayerBinding. Most races
 * start through Play.Race(2), a timer race on level 4, and the pause button sits at 240 25.
 */
using UnityEngine;
using Xunit;

// The pause menu, the in-race options and the music, at 480x320 with the banner shown.
public class PauseTests
{
	/// <summary>
	/// The race windows are behaviours on _ScriptsObject, and the enabled one is the window shown.
	/// </summary>
	static bool On<T>() where T : Behaviour { return Play.Get<T>("_ScriptsObject").enabled; }

	[Fact]
	public void PauseStopsTimeAndTheCarAndResumeRestoresThem()
	{
		Play.Race(2);
		Play.Do("tilt 0 0 -1\nwait 1\ntap 240 25");
		Vector3 at = GameObject.Find("Car").transform.position;
		// The car position taken before this half second must not change while the game is paused.
		string paused = Play.Do("wait 0.5\nscreen");
		Assert.Contains("timeScale 0", paused);
		Assert.Contains("customGuiStyle_resume", paused);
		Assert.False(On<NewGame>());
		Assert.False(Play.Get<Car>("Car").enabled);
		Assert.Equal(at, GameObject.Find("Car").transform.position);
		Play.Do("tap 80 60\nwait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(On<NewGame>());
		Assert.True(Play.Get<Car>("Car").enabled);
		Assert.False(On<PauseMenuScript>());
		// -1 is Unity's SleepTimeout.NeverSleep, so resuming keeps the screen awake.
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.NotEqual(at, GameObject.Find("Car").transform.position);
	}

	[Fact]
	public void InRaceOptionsSoundsControlsAndMusicQueue()
	{
		Play.Race(2);
		Play.Do("tap 240 25\ntap 80 200\ntap 60 250\ntap 145 80\nwait 0");
		// In a race the sounds option pauses the listener, where the menu test sees it set the
		// volume instead.
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("_kAllSoundsOption"));
		Play.Do("tap 335 80\nwait 0\ntap 180 250\ntap 145 80\nwait 0");
		Assert.False(AudioListener.pause);
		Assert.Equal(12, PlayerPrefs.GetInt("_kSteerOption"));
		Play.Do("tap 300 250\ntap 335 80\nwait 0");
		// Option 1 sets the player volume to 0.6, and with nothing queued the track label reads
		// none.
		Assert.Equal(1, PlayerPrefs.GetInt("_kIpodControlOption"));
		Assert.Equal(0.6f, MediaPlayerBinding.volume);
		Assert.Contains("label (200, 184, 100, 35) none", Play.Do("screen"));
		Assert.Contains("media picker open", Play.Do("tap 240 140"));
		Play.Do("pick Song A|Song B|Song C\nwait 0");
		Assert.True(MediaPlayerBinding.isPlaying());
		Assert.Contains("label (200, 184, 100, 35) Song A", Play.Do("screen"));
		// Left from the first song wraps to the last, Song C, and two right taps from there go
		// through Song A to Song B.
		Play.Do("tap 180 195\nwait 0");
		Assert.Contains("Song C", Play.Do("screen"));
		Play.Do("tap 315 195\ntap 315 195\nwait 0");
		Assert.Contains("Song B", Play.Do("screen"));
		Play.Do("tap 145 80\nwait 0");
		Assert.False(MediaPlayerBinding.isPlaying());
		Play.Do("tap 420 250\nwait 0");
		Assert.True(On<PauseMenuScript>());
		Assert.False(On<OptionsScript>());
		Play.Do("tap 335 80\nwait 0");
		// Exit from the pause menu loads the menu and must put the time scale back to 1.
		Assert.Contains("level 3 3_main_menu", Play.Do("tap 80 290\nwait 0.1"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AndroidOptionsHaveNoMusicButton()
	{
		Play.Start("--android");
		PlayerPrefs.SetInt("_kTimerOption", 2);
		// Android run: straight into a timer race, then pause, then open the options at 380 200.
		Play.Do("wait 6\ntap 80 100\ntap 200 150\ntap 450 40\nwait 0.2\ntap 240 25\ntap 380 200\nwait 0");
		Assert.True(On<OptionsScript>());
		string screen = Play.Do("wait 0\nscreen");
		Assert.Contains("customGuiStyle_done", screen);
		Assert.DoesNotContain("customGuiStyle_ipod", screen);
	}

	[Fact]
	public void ExitPausesTheMusicAndLoadsTheMenu()
	{
		Play.Race(2);
		MediaPlayerBinding.pick(new[] { "Song A" });
		MediaPlayerBinding.play();
		Assert.Contains("level 3 3_main_menu", Play.Do("tap 240 25\nwait 0\ntap 80 290\nwait 0.1"));
		Assert.False(MediaPlayerBinding.isPlaying());
	}

	[Fact]
	public void MusicOptionOneKeepsTheQueuePlayingWithRepeatAll()
	{
		Play.Race(2);
		PlayerPrefs.SetInt("_kIpodControlOption", 1);
		MediaPlayerBinding.pick(new[] { "Song A", "Song B" });
		Play.Do("wait 0.1");
		Assert.True(MediaPlayerBinding.isPlaying());
		// Two skips over a two-song queue land back on Song A, which is what repeat-all gives.
		MediaPlayerBinding.skipToNextItem();
		MediaPlayerBinding.skipToNextItem();
		Assert.Equal("Song A", MediaPlayerBinding.getCurrentTrack().title);
		// Setting the option back to 0 must stop the music within the next frames.
		PlayerPrefs.SetInt("_kIpodControlOption", 0);
		Play.Do("wait 0.1");
		Assert.False(MediaPlayerBinding.isPlaying());
	}
}
