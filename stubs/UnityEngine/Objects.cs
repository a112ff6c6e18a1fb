// A stand-in for the Unity engine: objects, components, scripts and plain physics.
using System.Reflection;
namespace UnityEngine;

#pragma warning disable 660, 661
public class Object {
	public string name;
	internal bool destroyed;
	internal virtual bool Dead => destroyed;
	static bool Alive(Object o) => (object)o != null && !o.Dead;
	public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => Alive(o);

	// A copy in the scene, with its children and its components' field values.
	public static Object Instantiate(Object original) => Copy((GameObject)original, null);
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var copy = (GameObject)Instantiate(original);
		var shift = position - copy.transform.position;
		foreach (var t in copy.GetComponentsInChildren<Transform>()) t.position += shift;
		copy.transform.rotation = rotation;
		return copy;
	}
	static GameObject Copy(GameObject original, Transform parent) {
		var copy = new GameObject(original.name) { tag = original.tag };
		copy.transform.position = original.transform.position;
		copy.transform.rotation = original.transform.rotation;
		copy.transform.parent = parent;
		// Components are copied shallowly, and each copy's Awake runs as it is attached, before
		// the children are copied. Unity copies serialized fields, remaps references into the
		// copied hierarchy and runs Awake once the whole copy exists.
		foreach (var c in original.components)
			if (!(c is Transform)) copy.Attach((Component)c.MemberwiseClone());
		foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
		return copy;
	}
	/// <summary>
	/// The object and its children leave the scene at once, and anything but a GameObject fails the
	/// cast. Unity destroys after the current update loop and also takes components.
	/// </summary>
	public static void Destroy(Object o) {
		foreach (var t in ((GameObject)o).GetComponentsInChildren<Transform>()) {
			t.gameObject.destroyed = true;
			GameObject.scene.Remove(t.gameObject);
		}
	}
	public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
}

public class GameObject : Object {
	public static List<GameObject> scene = new List<GameObject>();
	public string tag = "Untagged";
	internal bool kept, inScene;
	internal List<Component> components = new List<Component>();
	public Transform transform;
	public GameObject(string name = "GameObject") : this(name, true) { }
	GameObject(string name, bool inScene) {
		this.name = name;
		this.inScene = inScene;
		if (inScene) scene.Add(this);
		transform = AddComponent<Transform>();
	}
	// A prefab: a template for Instantiate that is not in the scene and does not run.
	public static GameObject Prefab(string name) => new GameObject(name, false);
	public Camera camera => GetComponent<Camera>();
	public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
	internal Component Attach(Component c) {
		c.gameObject = this;
		components.Add(c);
		if (inScene) (c as MonoBehaviour)?.Call("Awake");
		return c;
	}
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T>() where T : Component =>
		components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
	public static GameObject Find(string name) => scene.Find(g => g.name == name);
	public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);
	public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(g => g.tag == tag).ToArray();
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	internal override bool Dead => gameObject.destroyed;
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
}

public class MonoBehaviour : Component {
	internal bool started;
	public static void print(object message) => Debug.Log(message);
	// Calls the script's message by name; its exception is logged and the loop goes on.
	internal void Call(string message, params object[] args) {
		try { GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args); }
		catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
	}
}

public class Transform : Component {
	/// <summary>
	/// Positions are world positions and a child does not follow its parent, so moving a parent
	/// moves nothing else, unlike Unity, where children keep their local offset.
	/// </summary>
	public Vector3 position;
	public Quaternion rotation;
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
	public Transform parent {
		get => parentTransform;
		set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
	}
	public void LookAt(Transform target) {
		var d = target.position - position;
		rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
	}
}

public enum ForceMode { Force }

public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	Vector3 force;
	public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => force += f;
	// One physics step: forces move the velocities, velocities the bodies; no gravity, the lane is flat.
	internal static void Step() {
		foreach (var body in GameObject.scene.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null)) {
			body.velocity += body.force / body.mass * Time.fixedDeltaTime;
			body.force = Vector3.zero;
			body.transform.position += body.velocity * Time.fixedDeltaTime;
		}
		Collider.Step();
	}
}

public class Collider : Component {
	public float radius = 0.5f;
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	// Two colliders that begin to touch both get OnCollisionEnter.
	internal static void Step() {
		var all = GameObject.scene.Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
		for (int i = 0; i < all.Count; i++)
			for (int j = i + 1; j < all.Count; j++) {
				Collider a = all[i], b = all[j];
				if (Vector3.Magnitude(a.transform.position - b.transform.position) > a.radius + b.radius) touching.Remove((a, b));
				else if (touching.Add((a, b))) { Hit(a, b); Hit(b, a); }
			}
	}
	static void Hit(Collider self, Collider other) {
		var normal = Vector3.Normalize(self.transform.position - other.transform.position);
		var hit = new Collision { collider = other, contacts = new[] { new ContactPoint { normal = normal } } };
		foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) script.Call("OnCollisionEnter", hit);
	}
}

public class Collision {
	public Collider collider;
	public ContactPoint[] contacts;
}

public struct ContactPoint {
	public Vector3 normal;
}

// No renderer and no sound device here: cameras and renderers are a flag, assets a name.
public class Camera : Component {
	public bool enabled = true;
}

public class Renderer : Component {
	public bool enabled = true;
}

public class AudioSource : Component {
	public AudioClip clip;
	public float rolloffFactor, minVolume, maxVolume, pitch = 1, volume = 1;
	public bool loop;
	public void Stop() { }
	public void PlayOneShot(AudioClip clip) => Debug.Log("play " + clip.name);
}

public class AudioClip : Object { }

public class GUISkin : Object { }

public class Texture : Object {
	public int width, height;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
}
