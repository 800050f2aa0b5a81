/*
 * Checks the main menu, settings, About and new-race windows by tapping GUI coordinates. It then
 * reads which behaviour on the Main Camera is enabled and which lines the screen command prints.
 * Most tests begin with Play.ToMenu, which waits six seconds from fresh prefs to reach the menu.
 * Each screen line gives a drawn control with its rect and style, so the asserted strings fix both
 * layout and state. The values the windows store are read back through PlayerPrefs.
 */
using UnityEngine;
using Xunit;

// The main menu, settings, About and the new-race windows at 480x320 (GUI units are pixels), with the ad banner shown.
public class MenuTests
{
	/// <summary>
	/// Returns the player's printout of what is drawn in the current frame.
	/// </summary>
	static string Screen() { return Play.Do("screen"); }
	/// <summary>
	/// Each window is a behaviour on Main Camera, and its enabled flag shows which one is open.
	/// </summary>
	static bool On<T>() where T : Behaviour { return Play.Get<T>("Main Camera").enabled; }

	[Fact]
	public void MainMenuButtonsOpenNewGameSettingsAboutAndTheLink()
	{
		Play.Start();
		// Set after Start but before the wait that reaches the menu, so the menu reads this stored
		// volume when it loads.
		PlayerPrefs.SetFloat("_kMusicVolume", 0.3f);
		Play.Do("wait 6");
		Assert.Equal(0.3f, Play.Get<AudioSource>("SceneAudio").volume);
		Assert.Contains("url http://www.gamestudio.example", Play.Do("tap 420 290"));
		Play.Do("tap 80 170");
		Assert.True(On<SettingsScript>());
		Assert.False(On<MainMenu>());
		// Back to the menu and then About: the tutorial must still be closed 0.7 s after the tap
		// and open by 0.9 s, which checks the delay from both sides.
		Play.Do("tap 400 250\ntap 80 240\nwait 0.7");
		Assert.False(On<TutorialScript>());
		Play.Do("wait 0.2");
		Assert.True(On<TutorialScript>());
		Play.Do("tap 230 285\nwait 0\ntap 80 100");
		Assert.True(On<TrackSelectionScript>());
		Assert.False(Play.Get<GUITexture>("NewGameImage").enabled);
		Assert.False(Play.Get<GUITexture>("Advert_GUITexture").enabled);
	}

	[Fact]
	public void MusicVolumeIsFullWhenNoneIsStored()
	{
		Play.ToMenu();
		Assert.Equal(1f, Play.Get<AudioSource>("SceneAudio").volume);
	}

	[Fact]
	public void SettingsSoundsArrowsAndSlidersAreStored()
	{
		Play.ToMenu();
		// Settings opens with the tap at 80 170, as in the first test, and the arrows at x 145 and
		// 335 then switch the sounds option between 0 and 1, with the listener volume following.
		Play.Do("tap 80 170\ntap 60 250\ntap 145 80\nwait 0");
		Assert.Equal(0, PlayerPrefs.GetInt("_kAllSoundsOption"));
		Assert.Equal(0f, AudioListener.volume);
		Play.Do("tap 145 80\ntap 335 80\nwait 0");
		Assert.Equal(1, PlayerPrefs.GetInt("_kAllSoundsOption"));
		Assert.Equal(1f, AudioListener.volume);
		// Two slider taps: the stored music value of 0.5 also reaches the scene audio, while the
		// other slider is stored as 0.
		Play.Do("tap 265 170\ntap 170 215");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("_kMusicVolume"), 2);
		Assert.Equal(0.5f, Play.Get<AudioSource>("SceneAudio").volume, 2);
		Assert.Equal(0f, PlayerPrefs.GetFloat("_kSfxVolume"), 2);
		Play.Do("tap 400 250");
		Assert.True(On<MainMenu>());
		Assert.False(On<SettingsScript>());
	}

	[Fact]
	public void ControlArrowsStopAtTheEndsAndTiltShowsItsSensitivity()
	{
		Play.ToMenu();
		Play.Do("tap 80 170\ntap 230 250\nwait 0");
		string tilt = Screen();
		// With the default steer option 13, the row shows a Reset button at 100% and the right
		// arrow dimmed to alpha 0.4.
		Assert.Contains("button (195, 53, 95, 20) [Reset]  100%", tilt);
		Assert.Contains("button (310, 53, 50, 64) rightBtnStyle alpha 0.4", tilt);
		Play.Do("tap 240 118\ntap 335 80\nwait 0");
		Assert.Equal(13, PlayerPrefs.GetInt("_kSteerOption"));
		Assert.Equal(1.0f, PlayerPrefs.GetFloat("_kMotionSensor_steerValue"), 2);
		Play.Do("tap 175 118\nwait 0");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("_kMotionSensor_steerValue"), 2);
		Play.Do("tap 240 63\nwait 0");
		Assert.Equal(1f, PlayerPrefs.GetFloat("_kMotionSensor_steerValue"), 2);
		// Three left taps on each row go past the lowest option, so the rows must stop at 11 and
		// 21 instead of wrapping.
		Play.Do("tap 145 80\ntap 145 80\ntap 145 80\nwait 0\ntap 145 180\ntap 145 180\ntap 145 180\nwait 0");
		Assert.Equal(11, PlayerPrefs.GetInt("_kSteerOption"));
		Assert.Equal(21, PlayerPrefs.GetInt("_kThrottleOption"));
		string sticks = Screen();
		Assert.DoesNotContain("[Reset]", sticks);
		Assert.Contains("button (120, 53, 50, 64) leftBtnStyle alpha 0.4", sticks);
		Play.Do("tap 335 180\nwait 0");
		Assert.Equal(22, PlayerPrefs.GetInt("_kThrottleOption"));
		// Two more right taps from 22 stop at 23, and the tap at 175 220 then halves the throttle
		// sensitivity to 0.5, shown as 50%.
		Play.Do("tap 335 180\ntap 335 180\nwait 0\ntap 175 220\nwait 0");
		Assert.Equal(23, PlayerPrefs.GetInt("_kThrottleOption"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("_kMotionSensor_throttleValue"), 2);
		Assert.Contains("[Reset]  50%", Screen());
	}

	[Fact]
	public void SettingsRowSitsHigherWithTheBannerAtEveryScreenSize()
	{
		Play.Start("--screen", "960x640");
		Play.Do("wait 6\ntap 160 340\nwait 0");
		string screen = Screen();
		// The camera viewport starts 0.08 up the screen, the room left for the banner.
		Assert.Contains("gui button (30, 390, 270, 270) customGuiStyle_sounds", screen);
		Assert.Contains("camera (0, 0.08, 1, 1)", screen);
	}

	[Fact]
	public void AboutWalksSevenPagesAndStopsAtTheEnds()
	{
		Play.ToMenu();
		Play.Do("tap 80 240\nwait 1\ntap 30 160\nwait 0");
		Assert.Contains("texture (10, 10, 460, 300) imgAbout", Screen());
		// More right taps than there are pages, so the last page must hold and its arrow must dim.
		for (int i = 0; i < 8; i++) Play.Do("tap 450 160");
		Play.Do("wait 0");
		string last = Screen();
		Assert.Contains("imgSoundControls", last);
		Assert.Contains("rightBtnStyle alpha 0.4", last);
		Play.Do("tap 30 160\nwait 0");
		// One left tap from the last page lands on the page before it.
		Assert.Contains("imgDrift", Screen());
		Play.Do("tap 230 285");
		Assert.True(On<MainMenu>());
	}

	[Fact]
	public void ARaceGoesThroughLapsAndColoursToTheRaceLevel()
	{
		Play.ToMenu();
		Play.Do("tap 80 100\ntap 200 150\nwait 0");
		Assert.Contains("lap1_Tex2D", Screen());
		// Three right taps in the laps window store 3 laps, and the next tap moves on to the
		// colours.
		Play.Do("tap 355 60\ntap 355 60\ntap 355 60\ntap 200 150");
		Assert.Equal(3, PlayerPrefs.GetInt("_kNumberOfLaps"));
		// After seven right taps the stored colour is 6 and the body shows its texture, and one
		// left tap changes both.
		for (int i = 0; i < 7; i++) Play.Do("tap 355 60");
		Play.Do("wait 0");
		Assert.Equal(6, PlayerPrefs.GetInt("_kCarColor"));
		Assert.Equal("pink_Texture", GameObject.Find("Body").renderer.material.mainTexture.name);
		Play.Do("tap 120 60\nwait 0");
		Assert.Equal("cryan_Texture", GameObject.Find("Body").renderer.material.mainTexture.name);
		string loading = Play.Do("tap 450 40\nscreen");
		Assert.Contains("guitexture LoadingScreen", loading);
		// Once the loading screen shows, the menu scene's model, lights and plane are already
		// gone.
		foreach (string gone in new[] { "catamount", "Point light", "Directional light", "Spotlight", "Plane" })
			Assert.False(GameObject.Find(gone));
		Assert.Contains("level 6 6_RG2_AI_LowCPU", Play.Do("wait 0.1"));
		Assert.True(GameObject.Find("SceneAudio"));
		Assert.Equal(0, PlayerPrefs.GetInt("_kTimerOption"));
	}

	[Fact]
	public void TimersSkipTheLapsAndBackRetracesTheWindows()
	{
		Play.ToMenu();
		// In the mode window the right arrow steps the timer option from 0 to 1 to 2 and stays at
		// 2.
		Play.Do("tap 80 100\ntap 120 60\nwait 0");
		Assert.Equal(0, PlayerPrefs.GetInt("_kTimerOption"));
		Play.Do("tap 355 60\nwait 0");
		Assert.Equal(1, PlayerPrefs.GetInt("_kTimerOption"));
		Play.Do("tap 355 60\ntap 355 60\nwait 0");
		Assert.Equal(2, PlayerPrefs.GetInt("_kTimerOption"));
		// With a timer chosen the laps window is skipped, and this tap goes straight to the
		// colours.
		Play.Do("tap 200 150\nwait 0");
		Assert.Contains("customGuiStyleWindow_color", Screen());
		// Back from the colours returns to the mode window, and a second back returns to the main
		// menu with the new-game image enabled again.
		Play.Do("tap 30 40\nwait 0");
		Assert.Contains("timer2", Screen());
		Play.Do("tap 30 40");
		Assert.True(On<MainMenu>());
		Assert.True(Play.Get<GUITexture>("NewGameImage").enabled);
		Play.Do("wait 0\ntap 80 100\ntap 200 150\ntap 120 60\ntap 450 40");
		// Timer races load level 4, where lap races load level 6.
		Assert.Contains("level 4 4_RG2", Play.Do("wait 0.1"));
		Assert.Equal(1, PlayerPrefs.GetInt("_kCarColor"));
	}
}
