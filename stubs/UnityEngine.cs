// A stand-in for the Unity engine: the members the game calls and a plain frame loop, Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine;

public class Object
{
	public string name;
	internal float? end;
	internal bool gone => end <= Time.timeSinceLevelLoad;
	public static implicit operator bool(Object o) => (object)o != null && !o.gone && (o is not Component c || c.gameObject);
	/// <summary>
	/// With no delay the object tests false at once, in the same frame, unlike Unity, where it
	/// stays valid until the frame's update loop ends.
	/// </summary>
	public static void Destroy(Object o, float t = 0) => o.end ??= Time.timeSinceLevelLoad + t;
	public static GameObject Instantiate(GameObject o, Vector3 p, Quaternion r)
	{
		// The clone is always active and keeps the plain name, unlike Unity, which copies the
		// source's active state and adds (Clone) to the name.
		var g = new GameObject(o.name) { tag = o.tag };
		(g.transform.position, g.transform.rotation) = (p, r);
		foreach (var c in o.comps) { var k = (Component)c.MemberwiseClone(); k.gameObject = g; g.comps.Add(k); }
		return g;
	}
}

public class GameObject : Object
{
	public Transform transform;
	public string tag;
	public bool active = true;
	internal List<Component> comps = new();
	public GameObject(string n) { name = n; transform = new Transform { gameObject = this }; Engine.scene.Add(this); }
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; comps.Add(c); return c; }
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public static GameObject Find(string n) => Engine.Live().FirstOrDefault(g => g.name == n.TrimStart('/'));
	public static GameObject FindGameObjectWithTag(string t) => Engine.Live().FirstOrDefault(g => g.tag == t);
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Renderer renderer => GetComponent<Renderer>();
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	/// <summary>
	/// Searches only this object, unlike Unity, which also searches its children.
	/// </summary>
	public T GetComponentInChildren<T>() => GetComponent<T>();
}

public class MonoBehaviour : Component
{
	public bool enabled = true;
	internal bool started;
	public static void print(object m) => Console.WriteLine(m);
	public void StartCoroutine(IEnumerator e) => Engine.Step(this, e);
}

// Turning is about the up axis only, in degrees; identity faces +z.
public struct Quaternion { public float angle; public static Quaternion identity; }

public class Transform : Component
{
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 forward => TransformDirection(Vector3.forward);
	public void LookAt(Vector3 p, Vector3 up) => rotation.angle = MathF.Atan2(p.x - position.x, p.z - position.z) * 180 / MathF.PI;
	/// <summary>
	/// Applies the y angle alone and ignores x and z, unlike Unity.
	/// </summary>
	public void Rotate(float x, float y, float z) => rotation.angle += y;
	public Vector3 TransformDirection(Vector3 v)
	{
		float a = rotation.angle * MathF.PI / 180, c = MathF.Cos(a), s = MathF.Sin(a);
		return new(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
	}
	public void Translate(Vector3 v) => position += TransformDirection(v);
}

public record struct Vector2(float x, float y)
{
	public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
	public static float Distance(Vector2 a, Vector2 b) => new Vector3(a.x - b.x, a.y - b.y, 0).magnitude;
}

public record struct Vector3(float x, float y, float z)
{
	public static readonly Vector3 forward = new(0, 0, 1), up = new(0, 1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public static float Angle(Vector3 a, Vector3 b) => MathF.Acos(Math.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / (a.magnitude * b.magnitude), -1, 1)) * 180 / MathF.PI;
}

public class Collider : Component { }
/// <summary>
/// Nothing stops or pulls the move, unlike Unity's SimpleMove, which applies gravity and collides.
/// </summary>
public class CharacterController : Collider { public void SimpleMove(Vector3 v) => transform.position += new Vector3(v.x, 0, v.z) * Time.deltaTime; }
public record Collision(Transform transform);

public class Renderer : Component { Material m; public Material material => m ??= new(); }
public class Material { public Vector2 offset, scale; public void SetTextureOffset(string n, Vector2 v) => offset = v; public void SetTextureScale(string n, Vector2 v) => scale = v; }

public class AudioClip : Object { public float length; }
public class AudioSource : Component { public AudioClip clip; public bool loop; public void Play() => Console.WriteLine("plays " + clip.name); }

public class WWW
{
	static readonly HttpClient http = new();
	readonly Task<HttpResponseMessage> get;
	public WWW(string url) => get = http.GetAsync(url);
	public bool isDone => get.IsCompleted;
	public string error => get.Exception?.InnerException.Message; // why the request did not go through
	public static string EscapeURL(string s) => Uri.EscapeDataString(s);
}

public record WaitForSeconds(float seconds);
public static class Time { public static float deltaTime, timeSinceLevelLoad; }
public static class Random
{
	static float Next => System.Random.Shared.NextSingle();
	public static Vector2 insideUnitCircle { get { float a = Next * 2 * MathF.PI, r = MathF.Sqrt(Next); return new(r * MathF.Cos(a), r * MathF.Sin(a)); } }
}

public static class PlayerPrefs
{
	internal static Dictionary<string, string> keys = new();
	public static string GetString(string k, string d) => keys.GetValueOrDefault(k, d);
	public static int GetInt(string k) => int.Parse(GetString(k, "0"));
	public static void SetString(string k, string v) => keys[k] = v;
}

/// <summary>
/// Only records the name, unlike Unity: no scene is unloaded or loaded, so every object stays.
/// </summary>
public static class Application { public static int loadedLevel; public static string loadedLevelName; public static void LoadLevel(string n) => loadedLevelName = n; }
public static class Screen { public static int width = 800, height = 600; }
public record struct Rect(float x, float y, float width, float height);
public class GUISkin { }

// No screen: GUI lists what it shows.
public static class GUI
{
	public static GUISkin skin;
	public static List<string> shown = new();
	public static string typed, click;
	public static void Label(Rect r, string t) => shown.Add(t);
	public static string TextField(Rect r, string t) { t = typed ?? t; shown.Add(t); return t; }
	public static bool Button(Rect r, string t) { shown.Add(t); return t == click; }
}

public static class Input
{
	public static Dictionary<string, float> axes = new();
	public static HashSet<string> presses = new();
	public static float GetAxis(string n) => axes.GetValueOrDefault(n);
	public static bool GetButtonDown(string n) => presses.Contains(n);
}

public static class Engine
{
	public static List<GameObject> scene = new();
	static List<(MonoBehaviour o, IEnumerator e, float t)> routines = new();
	static HashSet<(GameObject, GameObject)> touching = new();

	internal static GameObject[] Live() => scene.Where(g => g.active).ToArray();

	static List<MonoBehaviour> Behaviours(params GameObject[] gs) => gs.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();

	static void Send(string m, List<MonoBehaviour> to, params object[] a)
	{
		foreach (var b in to)
			if (b.enabled && b.gameObject.active) b.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, a);
	}

	// Runs a coroutine to its next yield; it goes on in a later frame, once that wait is over.
	internal static void Step(MonoBehaviour o, IEnumerator e)
	{
		if (e.MoveNext()) routines.Add((o, e, Time.timeSinceLevelLoad + ((e.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	public static void Frame(float dt)
	{
		Time.timeSinceLevelLoad += Time.deltaTime = dt;
		for (List<MonoBehaviour> n; (n = Behaviours(Live()).FindAll(b => b.enabled && !b.started)).Count > 0;)
		{
			n.ForEach(b => b.started = true);
			Send("Start", n);
		}
		Send("Update", Behaviours(Live()));
		routines.RemoveAll(r => !r.o);
		foreach (var r in routines.Where(r => r.e.Current is WWW w ? w.isDone : Time.timeSinceLevelLoad > r.t).ToList())
		{
			routines.Remove(r);
			Step(r.o, r.e);
		}
		var cs = Live().Where(g => g.GetComponent<Collider>()).ToList();
		var now = cs.SelectMany(a => cs.Where(b => a != b && (a.transform.position - b.transform.position).magnitude < 1), (a, b) => (a, b)).ToHashSet();
		// Only enabled behaviours get this, unlike Unity, which also sends collisions to disabled
		// ones. Touching here only means centres less than 1 apart.
		foreach (var (a, b) in now.Except(touching)) Send("OnCollisionEnter", Behaviours(a), new Collision(b.transform));
		touching = now;
		GUI.shown.Clear();
		Send("OnGUI", Behaviours(Live()));
		GUI.typed = GUI.click = null;
		Input.presses.Clear();
		foreach (var g in scene.ToList())
			if (g.gone) scene.Remove(g);
			else g.comps.RemoveAll(c => c.gone);
	}

	public static void Reset()
	{
		scene.Clear(); routines.Clear(); PlayerPrefs.keys.Clear(); Input.axes.Clear();
		(Time.timeSinceLevelLoad, Application.loadedLevelName) = (0, null);
	}
}
