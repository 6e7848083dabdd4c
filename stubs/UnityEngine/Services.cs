// Stand-in for the Unity engine's services: Time, Input, Screen, Application, SceneManager, Resources, Debug, Camera, 2D colliders, WWW, yield instructions, assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode { None, Space, Escape, Delete, LeftShift, Return, A, D, E, S, V, W, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
		static Dictionary<string, float> s_Axes = new Dictionary<string, float>(), s_Keyed = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		// Host side: a key or button goes down or up; the change shows for the next frame.
		public static void SetKey(KeyCode key, bool down)
		{
			if (down) { s_Held.Add(key); s_Down.Add(key); }
			else { s_Held.Remove(key); s_Up.Add(key); }
		}
		public static void SetMouseButton(int button, bool down)
		{
			s_Mouse[button] = down;
			if (down) s_MouseDown[button] = true; else s_MouseUp[button] = true;
		}
		public static void SetAxis(string axis, float value) { s_Axes[axis] = value; }
		internal static void Reset()
		{
			s_Held.Clear(); EndFrame(); s_Axes.Clear(); s_Keyed.Clear(); mousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) s_Mouse[i] = false;
		}
		// Unity's default input settings: Horizontal from a/d and left/right, Vertical from s/w and down/up; the axis
		// moves toward the keys' value at 3 a second (gravity and sensitivity 3) and snaps to 0 when they turn.
		static float Keys(string axis)
		{
			if (axis == "Horizontal") return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
			if (axis == "Vertical") return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
			return 0f;
		}
		internal static void BeginFrame(float deltaTime)
		{
			foreach (string axis in new[] { "Horizontal", "Vertical" })
			{
				float target = Keys(axis), v;
				s_Keyed.TryGetValue(axis, out v);
				if (v * target < 0f) v = 0f;
				s_Keyed[axis] = Mathf.Clamp(target, v - 3f * deltaTime, v + 3f * deltaTime);
			}
		}
		internal static void EndFrame()
		{
			s_Down.Clear(); s_Up.Clear();
			for (int i = 0; i < 3; i++) s_MouseDown[i] = s_MouseUp[i] = false;
		}

		static KeyCode Code(string name)
		{
			KeyCode k;
			return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
		}
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		/// <summary>
		/// A name that is not a KeyCode member, such as Unity's "left shift", reads as KeyCode.None
		/// and gives false, where Unity throws an ArgumentException for an unknown key name.
		/// </summary>
		public static bool GetKey(string name) { return GetKey(Code(name)); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Code(name)); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Code(name)); }
		public static bool GetMouseButton(int button) { return s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return s_MouseUp[button]; }
		/// <summary>
		/// An axis never set gives 0 here, whereas Unity throws an ArgumentException for an axis
		/// not defined in its input settings.
		/// </summary>
		public static float GetAxis(string axis) { float v; return s_Keyed.TryGetValue(axis, out v) && v != 0f ? v : s_Axes.TryGetValue(axis, out v) ? v : 0f; }
		public static float GetAxisRaw(string axis) { float v; return Keys(axis) != 0f ? Keys(axis) : s_Axes.TryGetValue(axis, out v) ? v : 0f; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Application
	{
		public static string streamingAssetsPath = Path.Combine(Path.GetTempPath(), "StreamingAssets");
		public static string dataPath = Path.GetTempPath();
		public static bool isEditor;
		public static bool isPlaying = true;
		public static bool quit;
		public static List<string> openedURLs = new List<string>();
		public static List<string> evaluated = new List<string>();

		/// <summary>
		/// Only raises the quit flag; the Unity player shuts down.
		/// </summary>
		public static void Quit() { quit = true; }
		/// <summary>
		/// Only records the URL; Unity opens it with the system's handler.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }
		public static void ExternalEval(string script) { evaluated.Add(script); }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
	}

	public static class Debug
	{
		public static List<string> log = new List<string>();
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Engine.Report(e); }
	}

	public static class Resources
	{
		/// <summary>
		/// A file found only under Folder comes back as a TextAsset of its text, whatever its kind;
		/// Unity returns the asset as its imported type.
		/// </summary>
		public static Object Load(string path)
		{
			Object asset = Engine.LoadResource(path);
			if (asset != null) return asset;
			string file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*", SearchOption.AllDirectories)
				.FirstOrDefault(f => Relative(f) == path) : null;
			if (file == null) return null;
			TextAsset text = new TextAsset(File.ReadAllText(file));
			text.name = Path.GetFileNameWithoutExtension(file);
			return text;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
		public static Object[] LoadAll(string path)
		{
			string prefix = path.TrimEnd('/') + "/";
			return Engine.ResourcePaths().Where(p => p.StartsWith(prefix) || path == "").OrderBy(p => p, StringComparer.Ordinal)
				.Select(p => Engine.LoadResource(p)).Where(o => o != null).ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path).OfType<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type) { return LoadAll(path).Where(o => type.IsInstanceOfType(o)).ToArray(); }
		/// <summary>
		/// Only components of scene objects are gathered; Unity also returns loaded assets such as
		/// textures and materials.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Engine.SceneObjects().SelectMany(g => g.GetComponents(type).Cast<Object>()).ToArray();
		}
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray(); }

		// A Resources folder on disk, next to the game's files.
		public static string Folder = "Resources";
		static string Relative(string file)
		{
			string rel = file.Substring(Folder.Length).TrimStart('/', '\\').Replace('\\', '/');
			return rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
		}
	}

	public class TextAsset : Object
	{
		string m_Text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_Text); } }
	}

	public class ScriptableObject : Object { }

	public class AssetBundle : Object
	{
		/// <summary>
		/// Always empty, while Unity returns the bundle's contents.
		/// </summary>
		public Object[] LoadAllAssets() { return new Object[0]; }
		public string[] GetAllAssetNames() { return new string[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = Environment.MachineName;
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();
		Task<byte[]> m_Task;
		byte[] m_Bytes;
		string m_Error;
		public string url;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file:"))
			{
				string path = "/" + url.Substring(5).TrimStart('/');
				if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
				else m_Error = "Couldn't open file " + path;
			}
			else if (url.StartsWith("http://") || url.StartsWith("https://")) m_Task = s_Client.GetByteArrayAsync(url);
			else m_Error = "<url> malformed";
		}

		void Finish()
		{
			if (m_Task == null) return;
			try { m_Bytes = m_Task.GetAwaiter().GetResult(); }
			catch (Exception e) { m_Error = e.Message; }
			m_Task = null;
		}

		// Frames here take no time, so a download is waited for when the game first asks after it.
		public bool isDone { get { Finish(); return true; } }
		public string error { get { Finish(); return m_Error; } }
		public byte[] bytes { get { Finish(); return m_Bytes ?? new byte[0]; } }
		public string text { get { Finish(); return m_Bytes == null ? "" : System.Text.Encoding.UTF8.GetString(m_Bytes); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(g => g.GetComponent<Camera>() != null);
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>
		/// Projection is always orthographic, even with orthographic false, and spans the whole
		/// screen; Unity projects in perspective then and honours the viewport and target texture.
		/// </summary>
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 WorldToViewportPoint(Vector3 p) { return ScreenToViewportPoint(WorldToScreenPoint(p)); }
		public void Render() { }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;
		internal virtual Vector2 LocalSize { get { return new Vector2(1f, 1f); } }
		/// <summary>
		/// The box is axis-aligned and ignores rotation, while Unity's bounds enclose the rotated
		/// shape.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
				Vector2 size = LocalSize;
				return new Bounds(c, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
			}
		}
		// A box or polygon of no area (scaled to 0) contains no point.
		public virtual bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return b.size.x > 0f && b.size.y > 0f && point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		internal override Vector2 LocalSize { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 LocalSize { get { return new Vector2(radius * 2f, radius * 2f); } }
		public override bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return ((Vector2)b.center - point).magnitude <= b.extents.x;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
		/// <summary>
		/// The polygon is taken as a box centred on the collider's origin, twice its farthest point
		/// on each axis wide, so OverlapPoint tests that box rather than the polygon as Unity does;
		/// points (1, 0) and (0, 2) give size (2, 4).
		/// </summary>
		internal override Vector2 LocalSize
		{
			get
			{
				if (points.Length == 0) return new Vector2(1f, 1f);
				return new Vector2(points.Max(p => Mathf.Abs(p.x)) * 2f, points.Max(p => Mathf.Abs(p.y)) * 2f);
			}
		}
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.OverlapPoint(point)).ToArray();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
