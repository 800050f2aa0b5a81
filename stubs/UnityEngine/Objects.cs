// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return (object)o != null && o.alive; }

		// The object goes at the end of the frame.
		public static void Destroy(Object o)
		{
			// Only game objects are queued; destroying a component or any other object does
			// nothing here, while Unity removes the component from its object.
			GameObject go = o as GameObject;
			if (go) Engine.destroyQueue.Add(go);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Clone(null);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awake(clone);
			return original is Component ? (Object)clone.GetComponent(original.GetType()) : clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;
		public int layer;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// A prefab lives outside the level: Find does not see it, a level load does not remove it.
		public GameObject AsPrefab()
		{
			prefab = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.AsPrefab();
			return this;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs here, while Unity calls Awake on a script as soon as it is added to an
			// active object.
			T c = new T();
			c.owner = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go && go.name == name) return go;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public IEnumerable<Component> Components { get { return components; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name) { layer = layer, tag = tag, prefab = false };
			copy.components.Clear();
			foreach (Component c in components)
			{
				Component d = c == transform ? copy.transform : c.Copy();
				d.owner = copy;
				copy.components.Add(d);
			}
			copy.transform.children.Clear();
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.parent = parent;
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		internal override bool alive { get { return owner && !destroyed; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool started;
		/// <summary>
		/// Switching enabled here calls no OnEnable or OnDisable, while Unity calls them on the
		/// change.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.Invoke(this, methodName)); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int steppedFrame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			// The parent's scale is not applied here, while Unity scales the local position by it.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }
		public Vector3 InverseTransformDirection(Vector3 v) { return Quaternion.Inverse(rotation) * v; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] instanceMaterials = { new Material() };
		public Material material { get { return instanceMaterials[0]; } set { instanceMaterials[0] = value; } }
		public Material[] materials { get { return instanceMaterials; } }
		internal override Component Copy() { Renderer r = (Renderer)base.Copy(); r.instanceMaterials = new[] { new Material() }; return r; }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera c = go.tag == "MainCamera" && go ? go.camera : null;
					if (c && c.enabled) return c;
				}
				return null;
			}
		}

		// The pixel rect is the viewport rect clipped to the screen.
		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			float x0 = Mathf.Clamp01(rect.x), y0 = Mathf.Clamp01(rect.y);
			float w = Mathf.Clamp01(rect.x + rect.width) - x0, h = Mathf.Clamp01(rect.y + rect.height) - y0;
			return new Vector3((p.x / Screen.width - x0) / w, (p.y / Screen.height - y0) / h, p.z);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;
	}

	// A box centred on its transform, sized by the transform's scale and turned with it.
	public class Collider : Component
	{
		public bool enabled = true;

		internal bool Raycast(Vector3 origin, Vector3 direction, out float distance)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (origin - transform.position), d = inv * direction, half = transform.localScale / 2;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-6f)
				{
					if (Math.Abs(os[i]) > hs[i]) return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}

		internal Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position), half = transform.localScale / 2;
			local = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
			return transform.position + transform.rotation * local;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		// Colliders that hold the origin are not hit, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = maxDistance };
			foreach (GameObject go in Engine.objects)
			{
				// Only the first collider of each object is tested and no layer is skipped, while
				// Unity tests every collider and by default ignores the Ignore Raycast layer.
				Collider c = go ? go.GetComponent<Collider>() : null;
				float d;
				if (c && c.enabled && c.Raycast(origin, direction.normalized, out d) && d <= hit.distance)
					hit = new RaycastHit { collider = c, distance = d };
			}
			return hit.collider != null;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
