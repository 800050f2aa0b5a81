/*
 * Drives races through the Play helper and checks the HUD and effects by finding scene objects by
 * name and reading their components and transforms. Each test starts a fresh run with Play.Race,
 * which stores the timer option and taps through the new-race windows. It then feeds tilt,
 * collide, part and wait commands and asserts on what they leave behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The race HUD and effects: fonts for small screens, sounds at the start, sparks on walls, the cameras and the map marker.
public class HudTests
{
	// Counts the sparks made from the prefab (each clone wakes once).
	public class SparkCounter : MonoBehaviour
	{
		/// <summary>
		/// Static, so it has to be zeroed after the counter is added to the prefab and before the
		/// contacts it should count.
		/// </summary>
		public static int made;
		void Awake() { made++; }
	}

	[Fact]
	public void SmallScreensGetSmallerFontsAndMovedTexts()
	{
		Play.Race(2);
		Assert.Equal("DS_Digit_smaller", Play.Get<GUIText>("SpeedText").font.name);
		Assert.Equal("DS_Digit_big", Play.Get<GUIText>("_TrackTimer").font.name);
		Assert.Equal(new Vector3(-1.29f, 2.08f, -0.87f), GameObject.Find("_TrackTimer").transform.localPosition);
		// Restarts at 960x640 with fresh prefs, and the timer option is set before the taps that
		// open the race on level 4.
		Play.Start("--screen", "960x640");
		PlayerPrefs.SetInt("_kTimerOption", 2);
		Play.Do("wait 6\ntap 160 200\ntap 400 300\ntap 900 80\nwait 0.2");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("font", Play.Get<GUIText>("SpeedText").font.name);
		Assert.NotEqual(-1.29f, GameObject.Find("_TrackTimer").transform.localPosition.x);
	}

	[Fact]
	public void SoundsOffAtTheStartSilenceTheListener()
	{
		Play.Race(2, "_kAllSoundsOption", "0");
		Assert.Equal(0f, AudioListener.volume);
		Play.Race(2);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void CamerasAndMarkerFollowTheCar()
	{
		Play.Race(2);
		Play.Do("tilt 0 -0.1 -1\nwait 3");
		Transform car = GameObject.Find("Car").transform, chase = GameObject.Find("Main_Camera").transform;
		// Offset of the chase camera in the car's own axes, where a negative z means behind the
		// car whatever its heading.
		Vector3 behind = car.InverseTransformDirection(chase.position - car.position);
		Assert.True(behind.z < -5);
		Assert.InRange(chase.position.y - car.position.y, 4f, 6f);
		Transform map = GameObject.Find("Map_Camera").transform;
		Assert.True(Vector3.Dot(map.forward, (car.position - map.position).normalized) > 0.99f);
		Transform marker = GameObject.Find("MAPOBJ_Player").transform;
		Assert.Equal(car.position.y + 100, marker.position.y, 3);
		// Worked example: a car heading 300 degrees gives (300 + 90) % 360 = 30 for the marker.
		Assert.Equal((car.eulerAngles.y + 90) % 360, marker.eulerAngles.y, 1);
	}

	[Fact]
	public void Layer22WallsSparkWhileTouchedAndTheSparksVanish()
	{
		Play.Race(2);
		Play.Do("collide Car Wall_22\nwait 0.3");
		GameObject spark = GameObject.Find("mySpark(Clone)");
		Assert.True(spark);
		Assert.True((spark.transform.position - GameObject.Find("Wall_22").transform.position).magnitude < 10.1f);
		Play.Do("wait 0.6");
		// Unity's bool test on an object is false once it is destroyed, so the first spark is gone
		// 0.9 s after contact while the ongoing touch has made a new one.
		Assert.False(spark);
		Assert.True(GameObject.Find("mySpark(Clone)"));
		Play.Do("part Car Wall_22\nwait 0.6");
		Assert.False(GameObject.Find("mySpark(Clone)"));
	}

	[Fact]
	public void Layer23WallsSparkOnlyAboveSpeed15()
	{
		Play.Race(2);
		// Adding the counter to the prefab puts it on every clone, so each Awake counts one
		// instantiation.
		Play.Get<spark>("Car").SparkPrefab.gameObject.AddComponent<SparkCounter>();
		SparkCounter.made = 0;
		Play.Do("collide Car Wall_23\nwait 0.5\npart Car Wall_23");
		Assert.Equal(0, SparkCounter.made);
		// Driving forward for 2.5 s builds speed, so this second contact should spark where the
		// slow one did not.
		Play.Do("tilt 0 0 -1\nwait 2.5\ncollide Car Wall_23\nwait 0.5");
		Assert.True(SparkCounter.made > 10);
		Assert.False(GameObject.Find("mySpark(Clone)"));
	}
}
