// The host's part of the levels: each level's objects, components and the fields their scripts read,
// built in code. Art is a blank placeholder named after its field.
using System.Reflection;
using UnityEngine;

public static class Levels
{
	// The track: a circle of radius R around (R, 0, 0), driven clockwise from the origin along +z.
	public const float R = 60;
	/// <summary>
	/// Race puts checkpoint i at angle i * 8, so the 44 checkpoints run from 8° to 352°. That
	/// leaves the finish line at 0° as the gap between the last checkpoint and the first.
	/// </summary>
	public const int Checkpoints = 44;

	/// <summary>
	/// Both race levels use the same builder; only level 6 passes true, which adds the two AI cars,
	/// their map markers, position labels, a scoreboard and an arrow.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterLevel(0, "0_intro", Intro);
		Engine.RegisterLevel(1, "1_splash", Splash);
		Engine.RegisterLevel(2, "2_loader", Loader);
		Engine.RegisterLevel(3, "3_main_menu", MainMenuLevel);
		Engine.RegisterLevel(4, "4_RG2", () => Race(false));
		Engine.RegisterLevel(6, "6_RG2_AI_LowCPU", () => Race(true));
	}

	/// <summary>
	/// The local pose is reset so a new object sits at its parent's origin; callers that set a
	/// world position afterwards override this.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// After adding the component, reflection fills each public instance field that is still null:
	/// a GUIStyle field gets a new style, and a Texture2D, Font or GUISkin field gets a new blank
	/// object, each named after the field. Scripts that draw or print these fields then see a named
	/// placeholder rather than null. Fields the component's own initializers already set are left
	/// alone.
	/// </summary>
	static T Add<T>(GameObject go, bool enabled = true) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null && f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
			else if (f.GetValue(c) == null && (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Font) || f.FieldType == typeof(GUISkin)))
			{
				// Activator.CreateInstance needs a public parameterless constructor on the field's
				// type, or it throws.
				Object art = (Object)System.Activator.CreateInstance(f.FieldType);
				art.name = f.Name;
				f.SetValue(c, art);
			}
		// The enabled argument only reaches Behaviours; for other components, such as Collider, it
		// has no effect.
		Behaviour b = c as Behaviour;
		if (b != null) b.enabled = enabled;
		return c;
	}

	static GameObject Camera(string name)
	{
		GameObject go = Obj(name);
		// The "MainCamera" tag is what lets Camera.main return this camera, which OptionsScript
		// and Program.ShowScreen rely on.
		go.tag = "MainCamera";
		Add<Camera>(go);
		Add<AudioListener>(go);
		return go;
	}

	/// <summary>
	/// Position and scale are in viewport fractions, so Texture(name, 0.5, 0.5, 1, 1) covers the
	/// whole screen. The texture takes the object's name, which is what the screen command prints.
	/// </summary>
	static GUITexture Texture(string name, float x, float y, float width, float height, bool enabled = true)
	{
		GameObject go = Obj(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(width, height, 1);
		GUITexture t = Add<GUITexture>(go, enabled);
		t.texture = new Texture2D { name = name };
		return t;
	}

	/// <summary>
	/// The position is set after parenting, so it is a world position. Under _HUD at (2.15, -1.1,
	/// 0), a text at (0.45, 0.95) gets local position (-1.7, 2.05).
	/// </summary>
	static GUIText Text(string name, float x, float y, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		return Add<GUIText>(go);
	}

	/// <summary>
	/// The yaw is in degrees about the y axis, and the scale sizes the added collider.
	/// </summary>
	static GameObject Box(string name, Vector3 position, float yaw, Vector3 size, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		go.transform.localScale = size;
		Add<Collider>(go);
		return go;
	}

	// A point of the track at angle a (degrees from the start), moved sideways by side.
	public static Vector3 Track(float a, float side = 0)
	{
		// At a = 0 this gives (0, 0.5, 0), the origin; a = 90 gives (60, 0.5, 60) and a = 180
		// gives (120, 0.5, 0). A positive side shortens the radius toward the centre (R, 0, 0), so
		// side = 4 at a = 0 gives x = 4; a negative side moves outward.
		double rad = a * System.Math.PI / 180;
		return new Vector3(R - (R - side) * (float)System.Math.Cos(rad), 0.5f, (R - side) * (float)System.Math.Sin(rad));
	}

	static void Intro()
	{
		Camera("Main Camera");
		GameObject player = Obj("MoviePlayer");
		Add<movieplayback>(player).useiAD = true;
		myAdController ad = Add<myAdController>(player);
		ad.isMediaPlayerPrefab = true;
		// The MediaPlayerManager object passed through AsPrefab becomes the ad controller's
		// ios_plugin_prefab.
		ad.ios_plugin_prefab = new GameObject("MediaPlayerManager").AsPrefab().transform;
	}

	static void Splash()
	{
		Camera("Main Camera");
		GameObject splash = Obj("Splash");
		Add<loadscene1>(splash);
		Add<Initial_PlayerPref_Values>(splash);
		Add<loadingAnim>(Texture("Loading", 0.5f, 0.5f, 1, 1).gameObject);
	}

	static void Loader()
	{
		Camera("Main Camera");
		Add<tempLevel>(Obj("Loader"));
	}

	/// <summary>
	/// Every menu script sits on the camera. Settings, tutorial and track selection start disabled,
	/// so MainMenu is the only menu script active at load.
	/// </summary>
	static void MainMenuLevel()
	{
		GameObject cam = Camera("Main Camera");
		MainMenu menu = Add<MainMenu>(cam);
		Add<SettingsScript>(cam, false);
		Add<TutorialScript>(cam, false);
		Add<TrackSelectionScript>(cam, false);
		Add<UpdateDeviceOrientation>(cam);
		GameObject banner = new GameObject("_MyAdAdapterPrefab").AsPrefab();
		banner.AddComponent<iAdBanner>();
		Add<myAdController>(cam).ios_plugin_prefab = banner.transform;
		Add<AudioSource>(Obj("SceneAudio"));
		menu.newgameTexture = Texture("NewGameImage", 0.2f, 0.675f, 0.267f, 0.125f).gameObject;
		menu.optionTexture = Texture("OptionsImage", 0.2f, 0.447f, 0.267f, 0.125f).gameObject;
		menu.aboutTexture = Texture("AboutImage", 0.2f, 0.233f, 0.267f, 0.125f).gameObject;
		menu.moreAppsByDormetorTexture = Texture("Advert_GUITexture", 0.933f, 0.075f, 0.267f, 0.125f).gameObject;
		// The loading screen is a full-screen texture that starts disabled.
		menu.loadingTexture = Texture("LoadingScreen", 0.5f, 0.5f, 1, 1, false).gameObject;
		menu.go = Obj("Body");
		Add<Renderer>(menu.go);
		menu.plane = Obj("Plane");
		// These objects are bare: each has only its name and a transform.
		foreach (string name in new[] { "catamount", "Point light", "Directional light", "Spotlight" }) Obj(name);
	}

	static GameObject RaceCar(string name, float side, int carId)
	{
		// Each car starts 3° before the finish line, with yaw -3 to match, so it crosses the line
		// at 0° soon after the start; side offsets the AI cars across the track.
		GameObject car = Box(name, Track(-3, side), -3, Vector3.one);
		Add<Rigidbody>(car);
		GameObject body = Obj("body", car.transform);
		Add<Renderer>(body);
		// The renderer and the colour script sit on the child "body", not on the car object;
		// car_id tells the cars apart (1 for the player, 2 and 3 for the AI).
		Add<SelectedCarColor>(body).car_id = carId;
		return car;
	}

	static void Race(bool ai)
	{
		GameObject scripts = Obj("_ScriptsObject");
		Add<NewGame>(scripts);
		// Pause and options start disabled; OptionsScript's Done button enables PauseMenuScript
		// again on this same object.
		Add<PauseMenuScript>(scripts, false);
		Add<OptionsScript>(scripts, false);
		Add<UpdateDeviceOrientation>(scripts);
		setFont fonts = Add<setFont>(scripts);

		GameObject car = RaceCar("Car", 0, 1);
		Add<Car>(car);
		Add<Car_Controls>(car);
		Add<TriggerDirectioncheck>(car);
		Add<ResetCarScript>(car);
		GameObject sparkPrefab = new GameObject("mySpark").AsPrefab();
		sparkPrefab.AddComponent<spark_selfDestroy>();
		Add<spark>(car).SparkPrefab = sparkPrefab.transform;
		Add<RaycastScript>(car);
		// A thin collider, 0.4 below the car's centre, is parented to the car so it moves with it.
		Box("Collider_Bottom", car.transform.position + new Vector3(0, -0.4f, 0), -3, new Vector3(1, 0.2f, 1), car.transform);

		GameObject cam = Camera("Main_Camera");
		// The camera starts 5 up and 10 back along -z from the start point; SmoothFollow then
		// tracks the car.
		cam.transform.position = Track(-3) + new Vector3(0, 5, -10);
		Add<cameraListener>(cam);
		Add<SmoothFollow>(cam).target = car.transform;

		GameObject wheel = Obj("Steering_Cube");
		// (0, 0, 0, -1) is the negated identity quaternion, which stands for the same rotation as
		// Quaternion.identity.
		wheel.transform.localRotation = new Quaternion(0, 0, 0, -1);
		Add<MeshRenderer>(wheel);
		inputControl_steering steering = Add<inputControl_steering>(wheel);
		steering.timeToMove = 1;
		steering.minVal = 0;
		steering.maxVal = 1;
		Add<inputControl_stick>(wheel);

		Texture("Pause_Texture", 0.5f, 0.92f, 0.1f, 0.14f);
		Texture("Break_Texture", 0.67f, 0.09f, 0.11f, 0.15f);
		Texture("FlickArea", 0.5f, 0.5f, 0.3f, 0.3f);
		Texture("NOS_GUI", 0.06f, 0.5f, 0.08f, 0.12f);
		Texture("Throttle_Paddle_down", 0.78f, 0.25f, 0.1f, 0.4f);
		Texture("Throttle_Paddle_up", 0.92f, 0.25f, 0.12f, 0.4f);
		Texture("SteerSliderTexture", 0.2f, 0.12f, 0.3f, 0.08f);
		Texture("SteerThumbTexture", 0.2f, 0.12f, 0.06f, 0.1f);
		Texture("ThrottleSliderTexture", 0.88f, 0.4f, 0.06f, 0.55f);
		Texture("ThrottleThumbTexture", 0.88f, 0.4f, 0.08f, 0.1f);
		Texture("MAPOBJ_GUI_Track", 0.88f, 0.8f, 0.2f, 0.3f);

		// setFont moves the speed, top-lap-time and timer texts within this parent on small screens.
		Transform hud = Obj("_HUD").transform;
		hud.position = new Vector3(2.15f, -1.1f, 0);
		fonts.trackTimer_GuiText = Text("_TrackTimer", 0.45f, 0.95f, hud);
		// Both timer scripts share the track-timer text and start disabled; the countdown is set
		// to 0 minutes 45 seconds.
		Add<TimerFunction1>(fonts.trackTimer_GuiText.gameObject, false);
		ReverseTimerScript1 countdown = Add<ReverseTimerScript1>(fonts.trackTimer_GuiText.gameObject, false);
		countdown.minsToCount = 0;
		countdown.secondsToCount = 45;
		fonts.lap_GuiText = Text("_LapText", 0.05f, 0.95f);
		fonts.wrongWayText_GuiText = Text("WrongWayText", 0.5f, 0.6f);
		fonts.bestTimeText_GuiText = Text("BestTimeText", 0.45f, 0.88f);
		Add<BestTimeScript>(fonts.bestTimeText_GuiText.gameObject);
		fonts.raceStats_GuiText = Text("_RaceStats", 0.05f, 0.88f);
		fonts.speed_GuiText = Text("SpeedText", 0.1f, 0.1f, hud);
		fonts.topLapTimeText_GuiText = Text("TopLapTimeText", 0.5f, 0.82f, hud);
		fonts.countText_GuiText = Text("CountText", 0.5f, 0.5f);
		fonts.finishedText_GuiText = Text("FinishedText", 0.5f, 0.5f);
		fonts.gameText_GuiText = Text("GameText", 0.5f, 0.55f);
		fonts.overText_GuiText = Text("OverText", 0.5f, 0.45f);

		Transform checkpoints = Obj("_Checkpoints").transform;
		for (int i = 1; i <= Checkpoints; i++)
			Box(i.ToString(), Track(i * 8), i * 8, new Vector3(16, 6, 1), checkpoints);
		Transform custom = Obj("_CustomColliders").transform;
		// Only the finish line gets TriggerScript; FinishedCollider lies halfway round, at 180°.
		Add<TriggerScript>(Box("FinishLine", Track(0), 0, new Vector3(16, 6, 1), custom));
		Box("FinishedCollider", Track(180), 180, new Vector3(16, 6, 1), custom);
		// A 500 × 500 plane 30 below the track's centre catches anything that falls off.
		Box("GameEndPlane", new Vector3(R, -30, 0), 0, new Vector3(500, 1, 500));
		// A side of -10 puts the walls 10 outside the circle, at 90° and 270°, on layers 22 and
		// 23.
		Box("Wall_22", Track(90, -10), 90, new Vector3(1, 2, 20)).layer = 22;
		Box("Wall_23", Track(270, -10), 270, new Vector3(1, 2, 20)).layer = 23;

		GameObject map = Obj("Map_Camera");
		// The map camera is 150 above the circle's centre and turns to look at the car.
		map.transform.position = new Vector3(R, 150, 0);
		Add<Camera>(map);
		Add<SmoothLookAt>(map).target = car.transform;
		GameObject marker = Obj("MAPOBJ_Player");
		Add<Renderer>(marker);
		Add<AIMapObj>(marker).target = car.transform;
		// A level built with ai false stops here, so it has no AI cars, labels, scoreboard or
		// arrow.
		if (!ai) return;

		foreach (string name in new[] { "Car_AI_B", "Car_AI_C" })
		{
			// Car_AI_B runs 4 outside the line with car id 2, and Car_AI_C runs 4 inside it with
			// car id 3.
			GameObject other = RaceCar(name, name == "Car_AI_B" ? -4 : 4, name == "Car_AI_B" ? 2 : 3);
			Add<TriggerDirectioncheck>(other);
			GameObject otherMarker = Obj("MAPOBJ_" + name);
			Add<Renderer>(otherMarker);
			Add<AIMapObj>(otherMarker).target = other.transform;
		}
		foreach (string name in new[] { "Car", "Car_AI_B", "Car_AI_C" })
		{
			GameObject label = Obj("name_" + name);
			Add<TextMesh>(label);
			Add<Renderer>(label);
			// GameObject.Find looks each car up by name, so this works only after all three cars
			// exist.
			Add<ShowPositionLabel>(label).target = GameObject.Find(name).transform;
		}
		Add<ScoreBoard>(Obj("ScoreBoard"));
		GameObject arrow = Obj("Arrow", car.transform);
		// The arrow is a child of the player's car, 2 up and 2 ahead in the car's own frame.
		arrow.transform.localPosition = new Vector3(0, 2, 2);
		Add<IndicatingArrowScript>(arrow);
	}
}
