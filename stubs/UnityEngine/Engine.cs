// Stand-in for the Unity engine: the host-facing runtime. It keeps the live objects, loads levels with the
// builders the host registers, sends messages by reflection, runs coroutines and the frame loop, and turns
// the host's touches, keys and physics events into what the scripts read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<KeyValuePair<string, GameObject[]>> events = new List<KeyValuePair<string, GameObject[]>>();
		static readonly List<GameObject[]> contacts = new List<GameObject[]>();
		static int pendingLevel = -1;

		public static int frame;
		public static bool quit;
		public static readonly List<Vector2[]> fingers = new List<Vector2[]>();
		public static Vector2? tap;
		internal static bool clicked;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static string LevelName { get { return levels[Application.loadedLevel].Key; } }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(go => go); } }

		public static void Print(string line) { Console.Out.WriteLine(line); }

		// Forgets everything, so a host can start over (the engine is static).
		public static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); levels.Clear(); events.Clear(); contacts.Clear();
			fingers.Clear(); keys.Clear(); tap = null; pendingLevel = -1; frame = 0; quit = false;
			Time.time = 0; Time.timeScale = 1; Application.targetFrameRate = -1; Application.loadedLevel = 0;
			Screen.sleepTimeout = -2; Screen.orientation = ScreenOrientation.LandscapeLeft;
			Input.acceleration = new Vector3(0, 0, -0.5f); Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
			AudioListener.volume = 1; AudioListener.pause = false; GUI.items.Clear(); GUI.windows.Clear();
		}

		public static void RegisterLevel(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }

		internal static void RequestLevel(int index)
		{
			if (levels.ContainsKey(index)) pendingLevel = index;
			else Print("error: level " + index + " is not in the build");
		}

		internal static void RequestLevel(string name)
		{
			foreach (var level in levels)
				if (level.Value.Key == name) { pendingLevel = level.Key; return; }
			Print("error: level '" + name + "' is not in the build");
		}

		public static void LoadLevelNow(int index)
		{
			pendingLevel = -1;
			foreach (GameObject go in objects.ToList())
				if (!go.transform.root.gameObject.kept) Kill(go);
			Application.loadedLevel = index;
			Print("level " + index + " " + levels[index].Key);
			int first = objects.Count;
			levels[index].Value();
			foreach (GameObject go in objects.Skip(first).ToList()) Send(go, "Awake", null);
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Kill(child.gameObject);
		}

		internal static void Awake(GameObject go)
		{
			Send(go, "Awake", null);
			foreach (Transform child in go.transform.children) Awake(child.gameObject);
		}

		public static void Trigger(GameObject a, GameObject b, bool enter) { events.Add(new KeyValuePair<string, GameObject[]>(enter ? "OnTriggerEnter" : "OnTriggerExit", new[] { a, b })); }

		public static void Contact(GameObject a, GameObject b, bool begin)
		{
			GameObject[] pair = { a, b };
			if (begin) contacts.Add(pair);
			else contacts.RemoveAll(c => c[0] == a && c[1] == b);
			events.Add(new KeyValuePair<string, GameObject[]>(begin ? "OnCollisionEnter" : "OnCollisionExit", pair));
		}

		static GameObject BodyOwner(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>()) return t.gameObject;
			return go;
		}

		static void Collide(string message, GameObject a, GameObject b)
		{
			Vector3 point = b.GetComponent<Collider>().ClosestPoint(a.transform.position);
			ContactPoint[] at = { new ContactPoint { point = point } };
			Send(BodyOwner(a), message, new Collision { collider = b.GetComponent<Collider>(), contacts = at });
			Send(BodyOwner(b), message, new Collision { collider = a.GetComponent<Collider>(), contacts = at });
		}

		public static void RunFrame()
		{
			frame++;
			Time.deltaTime = Time.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.touches = fingers.Select(f => new Touch { position = f[0], deltaPosition = f[1] })
				.Concat(tap.HasValue ? new[] { new Touch { position = tap.Value } } : new Touch[0]).ToArray();
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && !b.started) { b.started = true; Send(b, "Start", null); }

			List<KeyValuePair<string, GameObject[]>> now = events.ToList();
			events.Clear();
			foreach (var e in now)
			{
				if (!e.Key.StartsWith("OnTrigger")) { Collide(e.Key, e.Value[0], e.Value[1]); continue; }
				Send(e.Value[1], e.Key, e.Value[0].GetComponent<Collider>());
				Send(BodyOwner(e.Value[0]), e.Key, e.Value[1].GetComponent<Collider>());
			}
			foreach (GameObject[] c in contacts.ToList())
				if (!now.Any(e => e.Value == c)) Collide("OnCollisionStay", c[0], c[1]);
			// FixedUpdate runs exactly once per frame here, even with Time.timeScale at 0; Unity
			// calls it once per fixed time step and not at all while time is stopped.
			Call("FixedUpdate");
			foreach (GameObject go in objects.ToList())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				// Bodies move only by their velocity here, with no gravity, drag or collision
				// response, unlike Unity's physics.
				if (body) go.transform.position += body.velocity * Time.deltaTime;
			}
			Call("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.owner) coroutines.Remove(c);
				else if (c.steppedFrame < frame && Time.time >= c.resumeAt && !Step(c)) coroutines.Remove(c);
			Call("LateUpdate");
			GUI.items.Clear();
			GUI.lastWindows = GUI.windows;
			GUI.windows = new List<Rect>();
			clicked = false;
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && b.started)
				{
					GUI.matrix = Matrix4x4.identity;
					GUI.color = Color.white;
					// OnGUI is sent once per frame here, while Unity sends it several times per
					// frame, once for each GUI event.
					Send(b, "OnGUI", null);
				}

			foreach (GameObject go in destroyQueue.ToList()) Kill(go);
			destroyQueue.Clear();
			if (pendingLevel >= 0) LoadLevelNow(pendingLevel);
			tap = null;
			keys.Clear();
			foreach (Vector2[] f in fingers) f[0] = f[0] + f[1];
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList(); }

		static void Call(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.enabled && b.started) Send(b, message, null);
		}

		static void Send(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
		}

		static void Send(MonoBehaviour b, string message, object arg)
		{
			MethodInfo m = Find(b.GetType(), message);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Error(b, message, e.InnerException); }
		}

		// As in Unity, a script's exception is reported and the frame goes on.
		static void Error(MonoBehaviour b, string method, Exception e) { Print("error: " + b.GetType().Name + "." + method + ": " + e.Message); }

		internal static object Invoke(MonoBehaviour b, string method) { return Find(b.GetType(), method).Invoke(b, null); }

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (Step(c)) coroutines.Add(c);
			return c;
		}

		static bool Step(Coroutine c)
		{
			c.steppedFrame = frame;
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Error(c.owner, c.routine.GetType().Name, e);
				return false;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait != null ? Time.time + wait.seconds - 1e-4f : 0;
			return true;
		}
	}
}
