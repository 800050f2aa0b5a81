// The player: does the host's part of the engine. It registers the levels, loads level 0 and runs one
// command a line from standard input (see the README), printing what it is asked for.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Start sets this path and Main saves the prefs back to it when the command loop ends.
	/// </summary>
	static string prefsPath;

	public static int Main(string[] args)
	{
		Start(args);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Execute(line);
		PlayerPrefs.Save(prefsPath);
		return 0;
	}

	public static void Start(params string[] args)
	{
		// Both resets run before anything else, so each call to Start begins from fresh engine and
		// media-player state.
		Engine.Reset();
		MediaPlayerBinding.Reset();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Screen.width = 480;
		Screen.height = 320;
		prefsPath = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--android") Application.platform = RuntimePlatform.Android;
			else if (args[i] == "--screen") { string[] size = args[++i].Split('x'); Screen.width = int.Parse(size[0]); Screen.height = int.Parse(size[1]); }
			else if (args[i] == "--prefs") prefsPath = args[++i];
		// The prefs load before the levels are registered and level 0 is loaded, so the first
		// scripts already read stored values.
		PlayerPrefs.Load(prefsPath);
		Levels.Register();
		Engine.LoadLevelNow(0);
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Execute(string line)
	{
		// Anything after '#' is dropped and the rest is split on whitespace, so blank lines and
		// comment lines do nothing.
		string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			switch (w[0])
			{
				case "wait":
					// Time.frameTime is read before each frame and summed until the total reaches
					// seconds. The do-while runs at least one frame, even for "wait 0". With
					// 1/30-second frames, "wait 0.1" runs three frames: the float sum falls just
					// short of 0.1, and the 1e-4 margin accepts it.
					float seconds = Number(w[1]), passed = 0;
					do
					{
						float frameTime = Time.frameTime;
						Engine.RunFrame();
						passed += frameTime;
					} while (passed < seconds - 1e-4f && !Engine.quit);
					break;
				case "tap":
					// Commands give y from the top; the engine counts from the bottom, so on a
					// 320-high screen "tap 10 20" becomes (10, 300).
					Engine.tap = new Vector2(Number(w[1]), Screen.height - Number(w[2]));
					Engine.RunFrame();
					break;
				case "touch":
					// Only the first pair is flipped; the second pair is stored as given. The
					// finger stays held until "release", and no frame runs here.
					Engine.fingers.Add(new[] { new Vector2(Number(w[1]), Screen.height - Number(w[2])), new Vector2(Number(w[3]), Number(w[4])) });
					break;
				case "release":
					Engine.fingers.Clear();
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
					break;
				case "key":
					// Enum.Parse matches the KeyCode name case-sensitively, and an unknown name
					// throws and is reported as an error.
					Engine.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
					Engine.RunFrame();
					break;
				case "orient":
					Input.deviceOrientation = (DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), w[1]);
					break;
				case "enter":
				case "exit":
					Engine.Trigger(Find(w[1]), Find(w[2]), w[0] == "enter");
					Engine.RunFrame();
					break;
				case "collide":
				case "part":
					Engine.Contact(Find(w[1]), Find(w[2]), w[0] == "collide");
					Engine.RunFrame();
					break;
				case "pick":
					if (!MediaPlayerBinding.pickerOpen) throw new InvalidOperationException("no media picker is open");
					// The text after "pick" is taken from the raw line, so track names keep their
					// spaces; '|' separates the names.
					MediaPlayerBinding.pick(line.Substring(line.IndexOf("pick") + 4).Split('#')[0].Trim().Split('|'));
					break;
				case "screen":
					ShowScreen();
					break;
				case "show":
					// The remaining words are joined, so object names with spaces can be shown.
					Show(Find(string.Join(" ", w.Skip(1))));
					break;
				case "prefs":
					foreach (string pref in PlayerPrefs.Lines) Console.WriteLine("pref " + pref.Replace('\t', ' '));
					break;
				default:
					throw new InvalidOperationException("unknown command " + w[0]);
			}
		}
		catch (Exception e)
		{
			// Every failing command prints one error line and the loop goes on with the next
			// command.
			Console.WriteLine("error: " + e.Message);
		}
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		// Throwing here turns a missing object into an "error:" line from Execute.
		if (!go) throw new InvalidOperationException("no object " + name);
		return go;
	}

	// Screen rects are printed with the origin top left, as `tap` takes them.
	static string Rect(Rect r) { return new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height).ToString(); }

	static void ShowScreen()
	{
		Camera main = Camera.main;
		Console.WriteLine("screen level {0} {1} time {2:0.00} timeScale {3} frameRate {4} sleepTimeout {5} orientation {6} camera {7}",
			Application.loadedLevel, Engine.LevelName, Time.time, Time.timeScale, Application.targetFrameRate,
			Screen.sleepTimeout, Screen.orientation, main ? main.rect.ToString() : "none");
		foreach (string item in GUI.items) Console.WriteLine("gui " + item);
		foreach (GameObject go in Engine.Objects)
			foreach (Component c in go.Components)
			{
				GUITexture texture = c as GUITexture;
				GUIText text = c as GUIText;
				if (texture && texture.enabled)
					Console.WriteLine("guitexture {0} {1} {2} alpha {3:0.##}", go.name, texture.texture ? texture.texture.name : "null", Rect(texture.screenRect), texture.color.a);
				if (text && text.enabled)
				{
					Vector3 p = go.transform.position;
					// Viewport coordinates are printed as pixels from the top left: (0.5, 0.6) on
					// 480 × 320 prints (240, 128).
					Console.WriteLine("guitext {0} \"{1}\" at ({2:0}, {3:0})", go.name, text.text, p.x * Screen.width, (1 - p.y) * Screen.height);
				}
			}
	}

	static void Show(GameObject go)
	{
		Rigidbody body = go.GetComponent<Rigidbody>();
		Console.WriteLine("object {0} active True position {1} euler {2} velocity {3}", go.name, go.transform.position,
			go.transform.eulerAngles, body ? body.velocity.ToString() : "none");
		foreach (Component c in go.Components)
		{
			// Behaviours and Renderers report their enabled state; other components report none.
			string state = c is Behaviour ? (((Behaviour)c).enabled ? " enabled" : " disabled") : c is Renderer ? (((Renderer)c).enabled ? " enabled" : " disabled") : "";
			string more = "";
			if (c is GUIText) more = string.Format(" text \"{0}\" font {1} color {2}", ((GUIText)c).text, ((GUIText)c).font ? ((GUIText)c).font.name : "none", ((GUIText)c).material.color);
			if (c is GUITexture) more = string.Format(" texture {0} color {1}", ((GUITexture)c).texture ? ((GUITexture)c).texture.name : "null", ((GUITexture)c).color);
			if (c is Renderer) more = string.Format(" texture {0} color {1}", ((Renderer)c).material.mainTexture ? ((Renderer)c).material.mainTexture.name : "none", ((Renderer)c).material.color);
			if (c is TextMesh) more = " text \"" + ((TextMesh)c).text + "\"";
			if (c is AudioSource) more = " volume " + ((AudioSource)c).volume.ToString("0.##");
			if (c is AudioListener) more = string.Format(" listener volume {0:0.##} pause {1}", AudioListener.volume, AudioListener.pause);
			if (c is Camera) more = " rect " + ((Camera)c).rect;
			// The later type checks overwrite the earlier ones, so a component matching several
			// types prints only the last detail that applies.
			if (c is Transform) more = " local position " + ((Transform)c).localPosition;
			Console.WriteLine("  {0}{1}{2}", c.GetType().Name, state, more);
		}
	}
}
