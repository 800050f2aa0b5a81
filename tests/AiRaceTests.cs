/*
 * Loads a level-6 race through Play, drives it with scripted commands, and checks four things: how
 * the computer cars get their colours, how checkpoint entries become places and grades, how the
 * score board orders its rows, and how the finish leads back to the menu. FreshRace zeroes the
 * static progress counters of TriggerDirectioncheck before loading, because static fields outlive
 * a single test, and then sets the lap count. Results are read from PlayerPrefs keys, static
 * fields, TextMesh labels and the screen dumps that Play.Do returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The race against two cars in level 6.
public class AiRaceTests
{
	static string Label(string car) { return Play.Get<TextMesh>("name_" + car).text; }
	static string Body(int carId)
	{
		// Takes the first live object whose SelectedCarColor has this car id and gives the texture
		// name of its renderer's first material; First throws if there is no such car.
		return Engine.Objects.Select(go => go.GetComponent<SelectedCarColor>()).First(c => c && c.car_id == carId).renderer.materials[0].mainTexture.name;
	}

	static void FreshRace(int laps)
	{
		TriggerDirectioncheck.positionStatus_buggyA = TriggerDirectioncheck.positionStatus_buggyB = TriggerDirectioncheck.positionStatus_buggyC = 0;
		Play.Race(0);
		PlayerPrefs.SetInt("_kNumberOfLaps", laps);
	}

	[Fact]
	public void TheOtherCarsTakeTheColoursBesideThePlayersAndWrapAround()
	{
		Play.Race(0);
		// In the default race the player has colour 1 and the others get its neighbours, 6
		// (wrapped below 1) and 2; after the taps below the player has 6, so they get 5 and 1
		// (wrapped above 6).
		Assert.Equal("car_t_01_Tex2D", Body(1));
		Assert.Equal("car_t_06_Tex2D", Body(2));
		Assert.Equal("car_t_02_Tex2D", Body(3));
		Play.ToMenu();
		Play.Do("tap 80 100\ntap 200 150\ntap 200 150\ntap 355 60\ntap 355 60\ntap 355 60\ntap 355 60\ntap 355 60\nwait 0\ntap 450 40\nwait 0.2");
		Assert.Equal(6, PlayerPrefs.GetInt("_kBuggyIcon_Player"));
		Assert.Equal(5, PlayerPrefs.GetInt("_kBuggyIcon_AI_B"));
		Assert.Equal(1, PlayerPrefs.GetInt("_kBuggyIcon_AI_C"));
		Assert.Equal("car_t_01_Tex2D", Body(3));
	}

	[Fact]
	public void PlacesFollowCheckpointProgress()
	{
		FreshRace(1);
		Play.Do("enter Car_AI_B 1\nenter Car_AI_B 2\nenter Car_AI_B 3\nenter Car_AI_C 1\nenter Collider_Bottom 1\nenter Collider_Bottom 2");
		// The player has passed two checkpoints, Car_AI_B three and Car_AI_C one, so the player is
		// second; reaching four checkpoints below puts the player first.
		Assert.Equal("Pos: 2/3", Play.Text("_RaceStats"));
		Assert.Equal("2", Label("Car"));
		Assert.Equal("1", Label("Car_AI_B"));
		Assert.Equal(Color.yellow, Play.Get<Renderer>("name_Car").material.color);
		Play.Do("enter Collider_Bottom 3\nenter Collider_Bottom 4");
		Assert.Equal("Pos: 1/3", Play.Text("_RaceStats"));
		Transform arrow = GameObject.Find("Arrow").transform;
		Vector3 toNext = GameObject.Find("5").transform.position - arrow.position;
		toNext.y = 0;
		// The arrow must point at checkpoint 5, the one after the player's last, within about 8
		// degrees in the ground plane (cos 8° ≈ 0.99).
		Assert.True(Vector3.Dot(arrow.forward, toNext.normalized) > 0.99f);
	}

	[Fact]
	public void AnotherCarsLapLeavesThePlayersLapAndWrongWay()
	{
		FreshRace(1);
		RaceRuleTests.Lap("Car_AI_B");
		// A lap by Car_AI_B does not count as the player's lap, and after the finish line,
		// entering checkpoint 3 reads as the wrong way.
		Play.Do("enter Collider_Bottom FinishLine\nexit Collider_Bottom FinishLine\nwait 0");
		Assert.False(TriggerScript.finishedLap);
		Play.Do("enter Collider_Bottom 3");
		Assert.Equal("Wrong Way", Play.Text("WrongWayText"));
	}

	[Theory]
	[InlineData(0, 1, 1, 3, 2)]
	[InlineData(1, 0, 1, 2, 3)]
	[InlineData(100, 0, 2, 1, 3)]
	[InlineData(0, 100, 2, 3, 1)]
	[InlineData(100, 200, 3, 2, 1)]
	[InlineData(200, 100, 3, 1, 2)]
	public void GradesForEachOrderOfTheThreeCars(int b, int c, int gradeA, int gradeB, int gradeC)
	{
		FreshRace(1);
		TriggerDirectioncheck.positionStatus_buggyB = b;
		TriggerDirectioncheck.positionStatus_buggyC = c;
		// b and c preset the progress of cars B and C; one checkpoint puts the player above a car
		// preset to 1 but below one preset to 100, so the six rows cover all six orders.
		Play.Do("enter Collider_Bottom 1");
		Assert.Equal(new[] { gradeA, gradeB, gradeC }, new[] { TriggerDirectioncheck.grade_buggyA, TriggerDirectioncheck.grade_buggyB, TriggerDirectioncheck.grade_buggyC });
		Assert.Equal("Pos: " + gradeA + "/3", Play.Text("_RaceStats"));
	}

	[Fact]
	public void ScoreBoardSortsByPlaceKeepingEachRowTogether()
	{
		Play.Race(0);
		ScoreBoard.testDisplay("Player", 2, true, 4);
		ScoreBoard.testDisplay("CPU", 3, false, 5);
		ScoreBoard.testDisplay("Third", 2, false, 6);
		ScoreBoard.testDisplay("First", 1, false, 1);
		// Player and Third share place 2, so their order is not checked; each slot's colour and
		// blink must still match its name.
		int[] places = { 1, 2, 2, 3 };
		for (int slot = 0; slot < 4; slot++)
		{
			Assert.Equal(places[slot], PlayerPrefs.GetInt("positions" + slot));
			string name = PlayerPrefs.GetString("names" + slot);
			int color = PlayerPrefs.GetInt("color_id" + slot);
			Assert.Equal(name == "Player" ? 4 : name == "CPU" ? 5 : name == "Third" ? 6 : 1, color);
			Assert.Equal(name == "Player" ? 1 : 0, PlayerPrefs.GetInt("blink" + slot));
		}
	}

	[Fact]
	public void TheFinishShowsTheScoreBoardThenTheMenu()
	{
		FreshRace(1);
		Play.Do("enter Car_AI_C 1\nenter Car_AI_C 2\nenter Car_AI_C 3");
		RaceRuleTests.Lap();
		Play.Do("enter Car_AI_B 1");
		Assert.True(TriggerScript.finishedLap);
		Play.Do("enter Collider_Bottom 1\nwait 0.6");
		string first = Play.Do("screen"), second = Play.Do("wait 0.5\nscreen");
		// The player's row blinks, so only one of two dumps half a second apart shows it.
		string shown = first.Contains("label (76.19, 128, 160, 40) Player") ? first : second;
		string hidden = shown == first ? second : first;
		// Car_AI_C passed three checkpoints and Car_AI_B one, so C comes second with its default
		// colour 2 and B third with colour 6.
		Assert.Matches("Player(.|\n)*label \\(177.78, 128, 160, 40\\) 1(.|\n)*car_t_1_Tex2D(.|\n)*CPU(.|\n)* 2\n(.|\n)*car_t_2_Tex2D(.|\n)*CPU(.|\n)* 3\n(.|\n)*car_t_6_Tex2D", shown.Replace("\r", ""));
		Assert.DoesNotContain(" Player", hidden);
		Assert.False(Play.Get<Camera>("Map_Camera").enabled);
		Assert.False(Play.Get<GUITexture>("MAPOBJ_GUI_Track").enabled);
		// The main menu, level 3, is not requested during the next seven seconds but is requested
		// by the eighth.
		Assert.DoesNotContain("level 3", Play.Do("wait 7"));
		Assert.Contains("level 3 3_main_menu", Play.Do("wait 1"));
	}
}
