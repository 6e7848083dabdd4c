// Stand-in for the Unity player loop: scenes built by the host, messages in Unity's order, coroutines, Invoke, Destroy, Instantiate, mouse events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static bool s_BuildingAsset;
		static List<GameObject> s_Objects = new List<GameObject>();
		static List<Component> s_PendingAwake = new List<Component>();
		static int s_Loading;
		static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<Object>> s_Resources = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static List<InvokeCall> s_Invokes = new List<InvokeCall>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static string s_PendingScene;
		static Collider2D s_MouseTarget, s_MouseOver;
		public static string activeScene = "";
		public static List<Exception> exceptions = new List<Exception>();

		class InvokeCall { public MonoBehaviour target; public string method; public float at; public float repeat; }

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		// Host side: ends every object, scene, asset, timer and input state, as a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToList()) if (go.transform.m_Parent == null) DestroyNow(go);
			foreach (Object asset in s_Assets.Values) if (asset is GameObject) foreach (Transform t in ((GameObject)asset).transform.Subtree()) t.gameObject.m_Destroyed = true;
			s_Objects.Clear(); s_PendingAwake.Clear(); s_Coroutines.Clear(); s_DestroyQueue.Clear(); s_Invokes.Clear();
			s_Scenes.Clear(); s_Resources.Clear(); s_Assets.Clear(); s_Order.Clear();
			s_PendingScene = null; s_MouseTarget = s_MouseOver = null; s_Loading = 0; s_BuildingAsset = false;
			activeScene = ""; frameCount = 0; Time.time = 0f; Time.deltaTime = 0f;
			exceptions.Clear(); Debug.log.Clear(); Input.Reset();
			Application.quit = false; Application.openedURLs.Clear(); Application.evaluated.Clear();
			Screen.width = 1024; Screen.height = 768; Screen.fullScreen = false;
		}
		public static void RegisterResource(string path, Func<Object> create) { s_Resources[path] = create; s_Assets.Remove(path); }

		// Makes go and its children a prefab asset: outside every scene, never sent messages, copied by Instantiate.
		public static GameObject MakeAsset(GameObject go)
		{
			if (go.transform.m_Parent != null) go.transform.SetParent(null, false);
			foreach (Transform t in go.transform.Subtree())
			{
				t.gameObject.m_IsAsset = true;
				s_Objects.Remove(t.gameObject);
				s_PendingAwake.RemoveAll(c => c.m_GameObject == t.gameObject);
			}
			return go;
		}

		internal static Object LoadResource(string path)
		{
			Object asset;
			if (s_Assets.TryGetValue(path, out asset)) return asset;
			Func<Object> create;
			if (!s_Resources.TryGetValue(path, out create)) return null;
			s_Loading++;
			bool was = s_BuildingAsset;
			s_BuildingAsset = true;
			try { asset = create(); }
			finally { s_BuildingAsset = was; s_Loading--; }
			if (asset is GameObject) MakeAsset((GameObject)asset);
			if (asset != null) asset.name = path.Substring(path.LastIndexOf('/') + 1);
			s_Assets[path] = asset;
			return asset;
		}
		internal static IEnumerable<string> ResourcePaths() { return s_Resources.Keys.ToList(); }

		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }
		internal static IEnumerable<GameObject> Roots() { return s_Objects.Where(g => !g.m_Destroyed && g.transform.m_Parent == null).ToList(); }

		internal static void Register(GameObject go) { if (!go.m_IsAsset) s_Objects.Add(go); }
		internal static void Unroot(GameObject go) { }
		internal static void Root(GameObject go) { if (!go.m_IsAsset && s_Objects.Remove(go)) s_Objects.Add(go); }

		internal static bool NeedsRect(Type t)
		{
			return t.Namespace == "UnityEngine.UI" || t == typeof(Canvas);
		}

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c)
		{
			if (c.m_GameObject.m_IsAsset) return;
			if (s_Loading > 0) { s_PendingAwake.Add(c); return; }
			if (c.m_GameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.m_Destroyed) return;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.m_OnEnabled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
			{
				c.m_OnEnabled = true;
				Call(c, "OnEnable");
			}
		}

		static void Sleep(Component c)
		{
			if (!c.m_OnEnabled) return;
			c.m_OnEnabled = false;
			Call(c, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
			if (b.enabled) { if (b.m_Awoken || s_Loading == 0) Wake(b); }
			else Sleep(b);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.m_IsAsset) return;
			foreach (Transform t in go.transform.Subtree().ToList())
			{
				foreach (Component c in t.gameObject.m_Components.ToList())
				{
					if (now)
					{
						if (!t.gameObject.activeInHierarchy) continue;
						if (s_Loading > 0 && !c.m_Awoken) { if (!s_PendingAwake.Contains(c)) s_PendingAwake.Add(c); continue; }
						Wake(c);
					}
					else
					{
						Sleep(c);
						StopCoroutines(c as MonoBehaviour, co => true);
					}
				}
			}
		}

		internal static void ParentChanged(GameObject go, bool was) { ActiveChanged(go, was); }

		static void FlushAwake()
		{
			while (s_PendingAwake.Count > 0)
			{
				List<Component> list = s_PendingAwake.ToList();
				s_PendingAwake.Clear();
				foreach (Component c in list)
					if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy) Wake(c);
			}
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) break;
			}
			s_Methods[key] = m;
			return m;
		}

		internal static bool Call(Component c, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result, name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		public static void Report(Exception e)
		{
			exceptions.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static bool Send(GameObject go, string name, object arg, bool withArg)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToList())
				if (c is MonoBehaviour && !c.m_Destroyed) any |= Call(c, name, arg, withArg);
			return any;
		}

		static IEnumerable<Behaviour> Live()
		{
			foreach (GameObject go in s_Objects.ToList())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToList())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.enabled && !b.m_Destroyed && b.m_Awoken && go.activeInHierarchy) yield return b;
				}
			}
		}

		// The project's script execution order: types given a later order run after the others, each frame's messages in that order.
		static Dictionary<Type, int> s_Order = new Dictionary<Type, int>();
		public static void SetExecutionOrder(Type type, int order) { s_Order[type] = order; }
		static IEnumerable<Behaviour> Ordered()
		{
			if (s_Order.Count == 0) return Live();
			int order;
			return Live().OrderBy(b => s_Order.TryGetValue(b.GetType(), out order) ? order : 0);
		}

		static void Broadcast(string name)
		{
			foreach (Behaviour b in Ordered())
				if (b.m_Started && !b.m_Destroyed && b.enabled && b.m_GameObject.activeInHierarchy) Call(b, name);
		}

		// ---- the frame ----
		public static int frameCount;

		public static void Step() { Step(1f / 60f); }
		public static void Step(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame(deltaTime);
			StartNew();
			// FixedUpdate is broadcast exactly once per Step, whatever deltaTime is, whereas Unity
			// runs it on its own fixed timestep, zero or more times in a frame.
			Broadcast("FixedUpdate");
			MouseEvents();
			UnityEngine.EventSystems.EventSystem.Process();
			StartNew();
			Broadcast("Update");
			RunCoroutines(false);
			RunInvokes();
			Broadcast("LateUpdate");
			GUI.drawn.Clear();
			// OnGUI is sent once per frame here, while Unity sends it once for each GUI event, so
			// at least a layout pass and a repaint pass in every frame.
			Broadcast("OnGUI");
			RunCoroutines(true);
			EndFrame();
		}
		// Start for behaviours not started yet; those made by the mouse events start before this frame's Update, as Unity's delayed start does.
		static void StartNew()
		{
			foreach (Behaviour b in Ordered())
			{
				if (b.m_Started) continue;
				b.m_Started = true;
				Call(b, "Start");
			}
		}
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }

		static void EndFrame()
		{
			foreach (KeyValuePair<Object, float> d in s_DestroyQueue.ToList())
			{
				if (d.Value > Time.time) continue;
				s_DestroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				DoLoad(scene);
			}
		}

		// ---- scenes ----
		internal static void LoadScene(string name)
		{
			name = name.Substring(name.LastIndexOf('/') + 1);
			string known = s_Scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			if (known == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
			s_PendingScene = known;
		}

		static void DoLoad(string name)
		{
			foreach (GameObject root in Roots())
				if (!root.m_DontDestroy) DestroyNow(root);
			s_DestroyQueue.Clear();
			activeScene = name;
			s_Loading++;
			try { s_Scenes[name](); }
			finally { s_Loading--; }
			FlushAwake();
		}

		// Builds a scene or prefab the way a scene file loads: Awake only once everything is in place.
		public static void Build(Action build)
		{
			s_Loading++;
			try { build(); }
			finally { s_Loading--; }
			if (s_Loading == 0) FlushAwake();
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> all = go.transform.Subtree().ToList();
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.m_Components.ToList()) Sleep(c);
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.m_Components.ToList()) Finish(c);
				foreach (Transform t in all)
				{
					t.gameObject.m_Destroyed = true;
					s_Objects.Remove(t.gameObject);
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.m_GameObject); return; }
				Sleep(comp);
				Finish(comp);
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void Finish(Component c)
		{
			if (c.m_Awoken && !c.m_Destroyed) Call(c, "OnDestroy");
			StopCoroutines(c as MonoBehaviour, co => true);
			if (c is MonoBehaviour) CancelInvoke((MonoBehaviour)c, null);
			c.m_Destroyed = true;
		}

		// ---- instantiate ----
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasAsset = s_BuildingAsset;
			s_BuildingAsset = false;
			s_Loading++;
			GameObject copy;
			try
			{
				copy = CopyTree(original, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				copy.name = original.name + "(Clone)";
				if (parent != null) copy.transform.SetParent(parent, false);
			}
			finally { s_Loading--; s_BuildingAsset = wasAsset; }
			if (s_Loading == 0) FlushAwake();
			return copy;
		}

		internal static Component CloneComponent(Component original, Transform parent)
		{
			GameObject go = original.m_GameObject;
			int index = go.m_Components.IndexOf(original);
			GameObject copy = Clone(go, parent);
			return copy.m_Components[index];
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name, original.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
			copy.m_ActiveSelf = original.m_ActiveSelf;
			copy.tag = original.tag;
			copy.layer = original.layer;
			map[original] = copy;
			Transform ot = original.transform, ct = copy.transform;
			map[ot] = ct;
			foreach (Component c in original.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component cc = copy.AddComponentInternal(c.GetType());
				map[c] = cc;
				ComponentAdded(cc);
			}
			foreach (Transform child in ot.m_Children)
			{
				if (child.m_GameObject.m_Destroyed) continue;
				GameObject cchild = CopyTree(child.m_GameObject, map);
				cchild.transform.m_Parent = ct;
				ct.m_Children.Add(cchild.transform);
			}
			return copy;
		}

		static readonly HashSet<string> s_EngineFields = new HashSet<string> { "m_GameObject", "m_Destroyed", "m_Awoken", "m_Started", "m_OnEnabled", "m_Parent", "m_Children", "m_Id" };

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				bool ownType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (s_EngineFields.Contains(f.Name)) continue;
					if (!ownType && !Serialized(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, ownType));
				}
			}
		}

		// A script added to an object has its serialized lists and arrays empty, never null, as Unity's serializer makes them.
		internal static void EmptySerializedLists(Component c)
		{
			if (!(c is MonoBehaviour) || c.GetType().Assembly == typeof(Engine).Assembly) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.FieldType.IsArray || f.FieldType.IsGenericType) && Serialized(f) && f.GetValue(c) == null)
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Engine).Assembly) return true;
			if (t.IsGenericType || t.IsInterface || t.IsAbstract || t == typeof(object) || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, bool ownType)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			Delegate d = value as Delegate;
			if (d != null)
			{
				Object target = d.Target as Object;
				Object mapped;
				if (target != null && map.TryGetValue(target, out mapped)) return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
				if (d.Target == null || !d.Target.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) return d;
				object closure = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(d.Target.GetType());
				foreach (FieldInfo f in closure.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(closure, CopyValue(f.GetValue(d.Target), map, true));
				return Delegate.CreateDelegate(d.GetType(), closure, d.Method);
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, ownType), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(CopyValue(item, map, ownType));
				return copy;
			}
			if (t.IsValueType && t.Assembly == typeof(Engine).Assembly) return value;
			if (!ownType && !SerializableType(t)) return value;
			if (value is IDictionary) return value;
			object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(clone, CopyValue(f.GetValue(value), map, ownType));
			return clone;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Name = name;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static string CoroutineName(Coroutine c) { return c.m_Name; }

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			if (owner == null) return;
			foreach (Coroutine c in s_Coroutines.ToList())
				if (c.m_Owner == owner && which(c)) { c.m_Done = true; s_Coroutines.Remove(c); }
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.m_Done = true; break; }
				if (co.m_Done) break;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { co.m_Done = true; break; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) { co.m_Stack.Push((IEnumerator)current); continue; }
				co.m_Wait = current;
				if (current is WaitForSeconds) co.m_ResumeAt = Time.time + ((WaitForSeconds)current).m_Seconds;
				return;
			}
			s_Coroutines.Remove(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is WWW) return ((WWW)w).isDone;
			// Any other yielded value, WaitForFixedUpdate included, resumes on the next Update
			// pass in this stub, while Unity resumes a WaitForFixedUpdate right after FixedUpdate.
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToList())
			{
				if (co.m_Done || !s_Coroutines.Contains(co) || !Ready(co, endOfFrame)) continue;
				if (co.m_Owner == null || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; s_Coroutines.Remove(co); continue; }
				Advance(co);
			}
		}

		// ---- invoke ----
		internal static void Invoke(MonoBehaviour target, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeCall { target = target, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_Invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_Invokes.Any(i => i.target == (object)target && i.method == method);
		}
		static void RunInvokes()
		{
			foreach (InvokeCall call in s_Invokes.ToList())
			{
				if (call.at > Time.time || !s_Invokes.Contains(call)) continue;
				if (call.repeat > 0f) call.at += call.repeat; else s_Invokes.Remove(call);
				// A method name the target lacks is skipped without a word here, because Call just
				// returns false, whereas Unity logs an error that the invoked method couldn't be
				// called.
				if (call.target != null && call.target.m_GameObject.activeInHierarchy) Call(call.target, call.method);
			}
		}

		// ---- mouse on colliders ----
		static Collider2D UnderMouse()
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector2 p = cam.ScreenToWorldPoint(Input.mousePosition);
			return Physics2D.OverlapPointAll(p).OrderBy(c => c.transform.position.z).FirstOrDefault();
		}

		static void MouseEvents()
		{
			Collider2D over = UnderMouse();
			if (over != s_MouseOver)
			{
				if (s_MouseOver != null) Send(s_MouseOver.m_GameObject, "OnMouseExit", null, false);
				if (over != null) Send(over.m_GameObject, "OnMouseEnter", null, false);
				s_MouseOver = over;
			}
			if (over != null) Send(over.m_GameObject, "OnMouseOver", null, false);
			if (Input.GetMouseButtonDown(0))
			{
				s_MouseTarget = over;
				if (over != null) Send(over.m_GameObject, "OnMouseDown", null, false);
			}
			else if (Input.GetMouseButton(0) && s_MouseTarget != null) Send(s_MouseTarget.m_GameObject, "OnMouseDrag", null, false);
			if (Input.GetMouseButtonUp(0) && s_MouseTarget != null)
			{
				Collider2D target = s_MouseTarget;
				s_MouseTarget = null;
				Send(target.m_GameObject, "OnMouseUp", null, false);
				if (target == over) Send(target.m_GameObject, "OnMouseUpAsButton", null, false);
			}
		}
	}
}
