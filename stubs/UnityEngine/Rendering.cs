// Stand-in for the Unity engine's rendering, GUI, audio and animation: they keep their state and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { ARGB32, RGB24, RGBA32, DXT1 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture { }

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		byte[] m_Png;
		public FilterMode filterMode = FilterMode.Bilinear;

		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		void Resize(int w, int h) { this.width = w; this.height = h; m_Pixels = new Color[w * h]; m_Png = null; }

		public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); m_Png = null; }
		public void SetPixel(int x, int y, Color c) { m_Pixels[y * width + x] = c; m_Png = null; }
		public Color GetPixel(int x, int y) { return m_Pixels[y * width + x]; }
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		/// <summary>
		/// Leaves the pixels as they were and only drops a stored PNG; Unity copies the screen
		/// rectangle into the texture here.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { m_Png = null; }
		/// <summary>
		/// Does nothing, whereas Unity uploads changed pixels to the graphics card; here SetPixel
		/// changes show in GetPixel at once.
		/// </summary>
		public void Apply() { }

		// Reads the size from a PNG's header; the picture itself is kept as given.
		public bool LoadImage(byte[] data)
		{
			// After a load every pixel is the default colour, where Unity decodes the picture;
			// JPEG data also returns false here, though Unity loads JPEG.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			Resize(BigEndian(data, 16), BigEndian(data, 20));
			m_Png = data;
			return true;
		}
		static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }

		public byte[] EncodeToPNG()
		{
			// A loaded PNG comes back byte for byte as given, while Unity encodes the texture's
			// pixels anew.
			if (m_Png != null) return m_Png;
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = m_Pixels[y * width + x];
					raw.WriteByte(Byte(c.r)); raw.WriteByte(Byte(c.g)); raw.WriteByte(Byte(c.b)); raw.WriteByte(Byte(c.a));
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream ihdr = new MemoryStream();
			WriteInt(ihdr, width); WriteInt(ihdr, height);
			ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", ihdr.ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static byte Byte(float f) { return (byte)Mathf.Clamp(Mathf.RoundToInt(f * 255f), 0, 255); }
		static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] head = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(head, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			foreach (byte b in Concat(head, data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
		static IEnumerable<byte> Concat(byte[] a, byte[] b) { foreach (byte x in a) yield return x; foreach (byte x in b) yield return x; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;

		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.pixelsPerUnit = pixelsPerUnit;
			return s;
		}
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				Vector3 center = new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f);
				return new Bounds(center, size);
			}
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Material() { }
		/// <summary>
		/// Activates nothing and always reports success; in Unity it sets up the pass for GL
		/// drawing.
		/// </summary>
		public bool SetPass(int pass) { return true; }
		/// <summary>
		/// Copies only colour and main texture, so mainTextureScale falls back to (1, 1); Unity
		/// copies every property of the source.
		/// </summary>
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return new Bounds(transform.position, Vector3.zero);
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.TransformPoint(b.center);
				return new Bounds(c, new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), 0f));
			}
		}
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public int sortingOrder;
		public bool overrideSorting;
		public Camera worldCamera;
		public static void ForceUpdateCanvases() { }
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		public float normalizedTime;
		public bool IsName(string name) { return m_Name == name || (m_Name != null && m_Name.EndsWith("." + name)); }
	}

	// Keeps its parameters and the state last played; every state counts as played to its end.
	public class Animator : Behaviour
	{
		Dictionary<string, object> m_Params = new Dictionary<string, object>();
		string m_State = "";
		List<string[]> m_Transitions = new List<string[]>();
		// Host side: a transition of the controller asset, taken when the state is next read and every condition holds ("p": bool p set, "!p": not set; none: the state has played).
		public void AddTransition(string from, string to, params string[] conditions)
		{
			string[] t = new string[conditions.Length + 2];
			t[0] = from; t[1] = to;
			conditions.CopyTo(t, 2);
			m_Transitions.Add(t);
		}
		bool Holds(string[] t)
		{
			if (t[0] != m_State) return false;
			for (int i = 2; i < t.Length; i++)
				if (t[i].StartsWith("!") == GetBool(t[i].TrimStart('!'))) return false;
			return true;
		}
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public bool GetBool(string name) { object v; return m_Params.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { m_Params[name] = value; }
		public float GetFloat(string name) { object v; return m_Params.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetInteger(string name, int value) { m_Params[name] = value; }
		public int GetInteger(string name) { object v; return m_Params.TryGetValue(name, out v) ? (int)v : 0; }
		/// <summary>
		/// The trigger stays set until SetBool clears it; Unity resets a trigger once a transition
		/// consumes it.
		/// </summary>
		public void SetTrigger(string name) { m_Params[name] = true; }
		public void Play(string stateName) { m_State = stateName; }
		/// <summary>
		/// The layer index is ignored, so every layer shares one state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			foreach (string[] t in m_Transitions) if (Holds(t)) { m_State = t[1]; break; }
			return new AnimatorStateInfo { m_Name = m_State, normalizedTime = 1f };
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying;
		public List<AudioClip> played = new List<AudioClip>();
		/// <summary>
		/// isPlaying stays true until Stop, even for a clip that is not looped; in Unity it turns
		/// false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; if (clip != null) played.Add(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c); }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		/// <summary>
		/// Copies nothing from other, so the new style has a fresh normal state; Unity copies the
		/// other style's settings.
		/// </summary>
		public GUIStyle(GUIStyle other) { }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[4] { new GUIStyle(), new GUIStyle(), new GUIStyle(), new GUIStyle() };
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		// What this frame's OnGUI drew, in screen space (y growing downward): its rectangle, text, and whether it is a button.
		public struct Drawn { public Rect rect; public string text; public bool button; }
		public static List<Drawn> drawn = new List<Drawn>();
		static Stack<Vector2> s_Groups = new Stack<Vector2>();
		static Vector2 Offset { get { return s_Groups.Count > 0 ? s_Groups.Peek() : new Vector2(0f, 0f); } }
		static Rect Draw(Rect position, string text, bool button)
		{
			Vector2 o = Offset;
			Rect r = new Rect(position.x + o.x, position.y + o.y, position.width, position.height);
			drawn.Add(new Drawn { rect = r, text = text, button = button });
			return r;
		}
		// A button reports the mouse released over it this frame; an unlabelled one is known by its style's picture.
		public static bool Button(Rect position, string text) { return Draw(position, text, true).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && Input.GetMouseButtonUp(0); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text == "" && style.normal.background != null ? style.normal.background.name : text); }
		public static bool Button(Rect position, Texture image) { return Button(position, image != null ? image.name : ""); }
		public static void Label(Rect position, string text) { Draw(position, text, false); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw(position, text, false); }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { Draw(position, text, false); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw(position, text, false); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void BeginGroup(Rect position) { s_Groups.Push(new Vector2(Offset.x + position.x, Offset.y + position.y)); }
		public static void EndGroup() { s_Groups.Pop(); }
	}

	public static class GL
	{
		public const int LINES = 1;
		public const int TRIANGLES = 4;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}
}
