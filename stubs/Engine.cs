// Stand-in for the Unity player itself (UnityEngine.Engine is not a Unity class): the host API that the
// start (example/) and the tests drive - scene and prefab building, the frame loop, input, level loading,
// quit and reset - plus the copying done by Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string pendingLevel;
		static int buildDepth, prefabDepth;
		static Vector3 lastMouse;

		/// <summary>Set by Application.Quit or Engine.Quit; the host ends its loop when it sees it.</summary>
		public static bool QuitRequested { get; set; }

		/// <summary>The device the player runs on, for Application.platform: Android after Reset.</summary>
		public static RuntimePlatform Platform { get; set; }

		/// <summary>Every Debug.LogError message (and logged exception) since the last Reset.</summary>
		public static readonly List<string> Errors = new List<string>();

		// ---- levels, prefabs, resources ----

		/// <summary>A scene builder; Application.LoadLevel(name) runs it at the end of the frame.</summary>
		public static void RegisterLevel(string name, Action build)
		{
			levels[name] = build;
		}

		/// <summary>Clears the scene (except DontDestroyOnLoad objects) and builds the level at once.</summary>
		public static void LoadLevelNow(string name)
		{
			Action build;
			if (!levels.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.transform.parentT == null && !go.keep)
					DestroyNow(go);
			Application.levelName = name;
			Building(build);
		}

		/// <summary>Runs build with Awake held back (fields are being set as inspector values), then awakes.</summary>
		public static void Building(Action build)
		{
			buildDepth++;
			try
			{
				build();
			}
			finally
			{
				buildDepth--;
			}
			AwakePending();
		}

		/// <summary>Builds a prefab (outside the scene) and registers it for Resources.Load(path).</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			prefabDepth++;
			GameObject go;
			try
			{
				go = build();
			}
			finally
			{
				prefabDepth--;
			}
			RegisterResource(path, go);
			return go;
		}

		public static void RegisterResource(string path, Object obj) { Resources.registered[path] = obj; }

		// ---- scene ----

		/// <summary>Live scene objects in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return scene.FindAll(g => !g.destroyed); } }

		/// <summary>An active scene object by name, or by a path "a/b" ("/a/b" for a root a).</summary>
		public static GameObject FindAny(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in scene)
			{
				if (go.destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
					continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parentT;
					if (t == null || t.name != parts[i])
						break;
				}
				if (i < 0 && (!name.StartsWith("/") || t.parentT == null))
					return go;
			}
			return null;
		}

		internal static void Register(GameObject go)
		{
			if (prefabDepth > 0)
				return;
			go.inScene = true;
			scene.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour && c.go.inScene)
			{
				pendingAwake.Add((MonoBehaviour)c);
				AwakePending();
			}
		}

		/// <summary>Awakes (in creation order) the components of active scene objects not yet awake.</summary>
		internal static void AwakePending()
		{
			if (buildDepth > 0 || pendingAwake.Count == 0)
				return;
			foreach (MonoBehaviour mb in pendingAwake.ToArray())
			{
				if (mb.awakened || mb.destroyed)
				{
					pendingAwake.Remove(mb);
					continue;
				}
				if (!mb.go.activeInHierarchy)
					continue;
				pendingAwake.Remove(mb);
				mb.awakened = true;
				CallMessage(mb, "Awake");
			}
		}

		static object CallMessage(MonoBehaviour mb, string message)
		{
			MethodInfo m = Messages.Find(mb.GetType(), message, 0);
			return m == null ? null : Messages.Call(mb, m);
		}

		internal static void StopCoroutinesUnder(Transform t)
		{
			foreach (MonoBehaviour mb in t.gameObject.GetComponentsInChildren<MonoBehaviour>(true))
				mb.StopAllCoroutines();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runnable(MonoBehaviour mb) { return !mb.destroyed && mb.awakened && mb.enabled && mb.go.activeInHierarchy; }

		// ---- destroying ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (!Object.Dead(obj))
				destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.Dead(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Transform p = go.transform.parentT;
				DestroyTree(go);
				if (!ReferenceEquals(p, null))
					p.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awakened)
					CallMessage((MonoBehaviour)c, "OnDestroy");
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else
				obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).awakened)
					CallMessage((MonoBehaviour)c, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			scene.Remove(go);
		}

		// ---- frame loop ----

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, OnGUI, due destroys, a pending LoadLevel.</summary>
		public static void Step(float dt)
		{
			Time.frames++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.timeD += Time.deltaTime;
			Time.realD += dt;
			Input.current = Input.pending.Copy();
			Input.pending.ClearFrameFlags();
			Event.current = Event.FromInput(Input.current, lastMouse);
			lastMouse = Input.current.mouse;
			GUI.click = GUI.pendingClick;
			GUI.pendingClick = null;
			AwakePending();

			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.started && Runnable(mb))
					{
						mb.started = true;
						any = true;
						IEnumerator routine = CallMessage(mb, "Start") as IEnumerator;
						if (routine != null)
							mb.StartCoroutine(routine);
					}
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runnable(mb))
					CallMessage(mb, "Update");
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.destroyed || !mb.go.activeInHierarchy)
					continue;
				foreach (Coroutine c in mb.coroutines.ToArray())
					if (!c.done && c.startFrame < Time.frames && !mb.destroyed)
						c.Advance();
				mb.coroutines.RemoveAll(c => c.done);
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runnable(mb))
					CallMessage(mb, "LateUpdate");
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runnable(mb))
					CallMessage(mb, "OnGUI");
			GUI.click = null;

			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
				if (d.Value <= Time.timeD + 1e-5)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
			Input.current.ClearFrameFlags();
			Event.current = new Event();
		}

		/// <summary>Steps frames of dt until the given seconds have passed.</summary>
		public static void Run(float seconds, float dt = 0.05f)
		{
			int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < frames; i++)
				Step(dt);
		}

		// ---- input for the next frame ----

		public static void MouseDown(Vector3 screenPos)
		{
			Input.pending.down[0] = Input.pending.held[0] = true;
			Input.pending.mouse = screenPos;
		}
		public static void MouseUp(Vector3 screenPos)
		{
			Input.pending.up[0] = true;
			Input.pending.held[0] = false;
			Input.pending.mouse = screenPos;
		}
		public static void KeyDown(KeyCode k) { Input.pending.keys.Add(k); }
		public static void SetTouches(params Touch[] touches) { Input.pending.touches = touches ?? new Touch[0]; }
		/// <summary>A click at a point in GUI coordinates (origin top left) for the next frame's OnGUI.</summary>
		public static void GuiClick(Vector2 guiPos) { GUI.pendingClick = guiPos; }

		// ---- quit, reset ----

		/// <summary>Calls OnApplicationQuit on the components (once) and sets QuitRequested.</summary>
		public static void Quit()
		{
			if (QuitRequested)
				return;
			QuitRequested = true;
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awakened && !mb.destroyed)
					CallMessage(mb, "OnApplicationQuit");
		}

		/// <summary>For tests: destroys everything (no OnDestroy), clears loads, input, errors and Time.
		/// Registered levels and resources stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray())
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				go.destroyed = true;
			}
			scene.Clear();
			pendingAwake.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			buildDepth = prefabDepth = 0;
			Input.current = new Input.State();
			Input.pending = new Input.State();
			GUI.pendingClick = GUI.click = null;
			Event.current = new Event();
			lastMouse = Vector3.zero;
			Time.timeD = Time.realD = 0;
			Time.frames = 0;
			Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f;
			Application.levelName = "";
			QuitRequested = false;
			Platform = RuntimePlatform.Android;
			Errors.Clear();
		}
	}

	/// <summary>Object.Instantiate: copies a hierarchy field by field and points references inside it at the copies.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.Dead(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				Object o = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, o, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject copy = null;
			Engine.Building(() =>
			{
				copy = CopyTree(src, null, map);
				copy.name = src.name + "(Clone)";
				copy.transform.position = position ?? src.transform.position;
				copy.transform.rotation = rotation ?? src.transform.rotation;
				copy.transform.localScale = src.transform.localScale;
				foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is Component && !(kv.Key is Transform))
						CopyFields(kv.Key, kv.Value, map);
			});
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.activeSelfFlag = src.activeSelfFlag;
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null)
			{
				g.transform.parentT = parent.transform;
				parent.transform.children.Add(g.transform);
				g.transform.localPosition = src.transform.localPosition;
				g.transform.localRotation = src.transform.localRotation;
				g.transform.localScale = src.transform.localScale;
			}
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				Engine.ComponentAdded(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, g, map);
			return g;
		}

		/// <summary>Copies the instance fields of every class from the object's own down to (not including) Object,
		/// skipping the engine's bookkeeping in Component and MonoBehaviour.</summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(Component) || t == typeof(MonoBehaviour))
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			object mapped;
			if (map.TryGetValue(v, out mapped))
				return mapped;
			Type t = v.GetType();
			if (v is Object || v is string || t.IsPrimitive || t.IsEnum || v is Delegate)
				return v;
			Array a = v as Array;
			if (a != null)
			{
				Array c = (Array)a.Clone();
				if (a.Rank == 1 && !t.GetElementType().IsPrimitive)
					for (int i = 0; i < a.Length; i++)
						c.SetValue(CopyValue(a.GetValue(i), map), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList c = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
					c.Add(CopyValue(item, map));
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary c = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)v)
					c[e.Key] = CopyValue(e.Value, map);
				return c;
			}
			if (!t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				object c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[v] = c;
				CopyFields(v, c, map);
				return c;
			}
			return v;
		}
	}
}
