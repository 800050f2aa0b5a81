/*
 * Checks the launch path from the intro to the menu, the Android variant, and that prefs persist
 * between runs, by reading the screen, level and prefs lines the player prints.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void IntroSplashAndLoaderLeadToTheMenuWithDefaultsAndBanner()
	{
		Play.Start();
		// Two dumps half a second apart catch both loading textures.
		string splash = Play.Do("wait 1.2\nscreen\nwait 0.5\nscreen");
		Assert.Contains("guitexture Loading menuLoadingTexture", splash);
		Assert.Contains("guitexture Loading menuTexture", splash);
		Assert.Contains("movie dormetor_advert1.mp4\nlevel 1 1_splash", splash.Replace("\r", ""));
		string run = Play.Do("wait 5\nscreen\nprefs\norient LandscapeRight\nwait 0\nscreen");
		Assert.Contains("level 2 2_loader", run);
		Assert.Contains("level 3 3_main_menu", run);
		// The defaults on a non-Android run, with the viewport lifted 0.08 for the banner.
		Assert.Contains("frameRate 40 sleepTimeout 1 orientation LandscapeLeft camera (0, 0.08, 1, 1)", run);
		Assert.Contains("orientation LandscapeRight", run);
		foreach (string pref in new[] { "_kIsPlayerAndroid Int32 0", "_kuseiAD Int32 1", "_kIpodControlOption Int32 0", "_kSteerOption Int32 13",
			"_kThrottleOption Int32 23", "_kAllSoundsOption Int32 1", "_kiAdIsVisible Int32 1" })
			Assert.Contains("pref " + pref, run);
		Assert.True(GameObject.Find("_MyAdAdapterPrefab(Clone)"));
	}

	[Fact]
	public void AndroidHasNoBannerNoLiftAndEscapeQuits()
	{
		Play.Start("--android");
		string run = Play.Do("wait 6\nscreen\nprefs\nkey Escape");
		Assert.Contains("camera (0, 0, 1, 1)", run);
		Assert.Contains("pref _kIsPlayerAndroid Int32 1", run);
		Assert.Contains("pref _kuseiAD Int32 0", run);
		Assert.DoesNotContain("_kiAdIsVisible", run);
		// Escape at the menu must end the output with quit and set Engine.quit.
		Assert.EndsWith("quit", run.Trim());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ASecondRunKeepsThePrefsOfTheFirst()
	{
		Play.Start();
		Play.Do("wait 6");
		PlayerPrefs.SetInt("_kSteerOption", 11);
		// Saved to the file the second run is started with, so only what is in it can carry over.
		PlayerPrefs.Save(Play.PrefsFile);
		Play.StartWith(Play.PrefsFile);
		Assert.Equal(11, PlayerPrefs.GetInt("_kSteerOption"));
		Assert.Contains("pref _kSteerOption Int32 11", Play.Do("wait 6\nprefs"));
		File.Delete(Play.PrefsFile);
	}
}
