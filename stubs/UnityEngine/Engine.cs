// Engine stand-in: the host API and the single-threaded frame loop (lifecycle, coroutines, invokes, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static bool quit;
		internal static string resourcesDir = "Resources", prefsDir = "prefs", pendingLevel;
		internal static bool back, backNow;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>(), invokes = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static double last;
		static int frames;

		public static void Init(string resourcesDir, string prefsDir)
		{
			Engine.resourcesDir = resourcesDir;
			Engine.prefsDir = prefsDir;
			scene = new List<GameObject>();
			doomed.Clear(); routines.Clear(); invokes.Clear();
			pendingLevel = null; quit = back = backNow = false;
			Application.loadedLevelName = null;
			PlayerPrefs.reset();
			Views.reset();
			Time.clock.Restart(); Time.time = Time.deltaTime = 0f; last = 0;
		}

		public static void LoadScene(string name)
		{
			pendingLevel = null;
			List<GameObject> made = Views.scene(name);
			if (made == null) { Debug.LogError("Level '" + name + "' couldn't be loaded: no scene of that name in views.txt"); return; }
			foreach (GameObject go in scene.ToArray()) kill(go);
			scene.Clear();
			Application.loadedLevelName = name;
			scene.AddRange(made);
			foreach (GameObject go in made) sync(go);
		}

		public static void Frame()
		{
			double now = Time.clock.Elapsed.TotalSeconds;
			Time.deltaTime = (float)Math.Min(now - last, 0.333); last = now;
			Time.time += Time.deltaTime;
			frames++;
			backNow = back; back = false;
			if (pendingLevel != null) LoadScene(pendingLevel);
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in all(scene, false))
				foreach (Component c in go.comps) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			foreach (MonoBehaviour mb in list)
				if (mb.live && !mb.started && !mb.gone) { mb.started = true; call(mb, "Start", null); }
			foreach (MonoBehaviour mb in list)
				if (mb.live && mb.started && !mb.gone) call(mb, "Update", null);
			foreach (GameObject go in all(scene, false))
				foreach (Component c in go.comps.ToArray())
					if (c is Animator && ((Animator)c).enabled && !c.gone) ((Animator)c).step();
			foreach (Coroutine inv in invokes.ToArray())
				if (inv.owner.gone) invokes.Remove(inv);
				else if (Time.time >= inv.until) { invokes.Remove(inv); call(inv.owner, inv.method, null); }
			foreach (Coroutine r in routines.ToArray())
			{
				if (r.frame == frames) continue;
				if (r.done || r.owner.gone || !r.owner.gameObject.activeInHierarchy || !inScene(r.owner.gameObject)) { r.done = true; continue; }
				object w = r.wait;
				if (w is WaitForSeconds && Time.time < r.until || w is WWW && !((WWW)w).isDone || w is Coroutine && !((Coroutine)w).done) continue;
				step(r);
			}
			routines.RemoveAll(r => r.done);
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				// An Object that is neither a game object nor a component, such as a texture, is
				// only taken off the list and never marked gone, so it still tests as not null
				// afterwards; in Unity, Destroy ends such an object unless it is an asset.
				if (o is GameObject) kill((GameObject)o); else if (o is Component) killComponent((Component)o);
			}
			if (pendingLevel != null) LoadScene(pendingLevel);
			backNow = false;
		}

		public static void PressBack() { back = true; }
		public static List<GameObject> roots() { return new List<GameObject>(scene); }

		// lifecycle: Awake, OnEnable and OnDisable follow whether each behaviour is in the scene, active and enabled
		internal static void sync(GameObject root)
		{
			bool placed = inScene(root);
			foreach (GameObject go in all(new List<GameObject> { root }, true))
				foreach (Component c in go.comps.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.gone) continue;
					if (!mb.awoken && placed && go.activeInHierarchy) { mb.awoken = true; call(mb, "Awake", null); }
					bool want = placed && mb.awoken && go.activeInHierarchy && mb.enabled && !mb.gone;
					if (want && !mb.live) { mb.live = true; call(mb, "OnEnable", null); }
					else if (!want && mb.live) { mb.live = false; call(mb, "OnDisable", null); }
				}
		}

		internal static bool inScene(GameObject go)
		{
			Transform t = go.transform;
			while (t.mParent != null) t = t.mParent;
			return scene.Contains(t.gameObject) && !go.gone;
		}

		// objects of a tree, depth first; inactive ones (and what is under them) only if asked
		internal static List<GameObject> all(List<GameObject> roots, bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) if (go != null && (includeInactive || go.activeInHierarchy)) add(go, list, includeInactive);
			return list;
		}
		static void add(GameObject go, List<GameObject> list, bool includeInactive)
		{
			list.Add(go);
			foreach (Transform t in go.transform.kids) if (!t.gone && (includeInactive || t.gameObject.active)) add(t.gameObject, list, includeInactive);
		}

		// GameObject.Find: a bare name anywhere, or a path matched from its last part upwards ("/A/B" from a root)
		internal static GameObject find(List<GameObject> roots, string path, bool includeInactive)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in all(roots, includeInactive))
			{
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.mParent; i--; }
				if (i < 0 && (!path.StartsWith("/") || t == null)) return go;
			}
			return null;
		}

		internal static void call(Component target, string name, object arg)
		{
			string key = target.GetType().FullName + ":" + name + (arg == null ? 0 : 1);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == (arg == null ? 0 : 1) && m.GetParameters().Length != mi.GetParameters().Length)) m = mi;
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				object r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator && target is MonoBehaviour) startCoroutine((MonoBehaviour)target, (IEnumerator)r);
			}
			catch (Exception e) { report(target, e); }
		}

		static void report(Object target, Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine("Exception in " + target.name + " (" + target.GetType().Name + "): " + e);
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			Coroutine r = new Coroutine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			step(r);
			return r;
		}

		static void step(Coroutine r)
		{
			r.frame = frames;
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { report(r.owner, e); r.done = true; return; }
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { r.done = true; return; }
					continue;
				}
				r.wait = top.Current;
				if (r.wait is IEnumerator) { r.stack.Push((IEnumerator)r.wait); continue; }
				if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
				return;
			}
		}

		internal static void destroy(Object obj)
		{
			// A Transform is ignored here without a message, where Unity logs an error for any
			// attempt to destroy a Transform component.
			if (obj == null || obj is Transform || doomed.Contains(obj)) return;
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null && !inScene(go)) { Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name); return; }
			doomed.Add(obj);
		}

		static void kill(GameObject go)
		{
			if (go.gone) return;
			List<GameObject> tree = all(new List<GameObject> { go }, true);
			foreach (GameObject g in tree)
				foreach (Component c in g.comps.ToArray()) killComponent(c);
			foreach (GameObject g in tree) g.gone = true;
			if (go.transform.mParent != null) go.transform.mParent.kids.Remove(go.transform); else scene.Remove(go);
		}

		static void killComponent(Component c)
		{
			if (c.gone) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.live) { mb.live = false; call(mb, "OnDisable", null); }
			if (mb != null && mb.awoken) call(mb, "OnDestroy", null);
			c.gone = true;
			if (!(c is Transform)) c.gameObject.comps.Remove(c);
		}

		// Instantiate: copies the tree, its components and their serialized fields; references into the tree point at the copies
		internal static Object instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			// An Object outside any tree is copied field for field and keeps its name, while
			// Unity's Instantiate appends (Clone) to the copy's name.
			if (src == null) return original.copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = copyTree(src, null, map);
			root.name = src.name + "(Clone)";
			if (position != null) { root.transform.localPosition = position.Value; root.transform.localRotation = rotation; }
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) copyFields(p.Key, p.Value, map);
			scene.Add(root);
			sync(root);
			return map[original];
		}

		static GameObject copyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			map[src] = go; map[src.transform] = go.transform;
			go.active = src.active; go.tag = src.tag; go.layer = src.layer;
			Transform t = go.transform, s = src.transform;
			t.localPosition = s.localPosition; t.localScale = s.localScale; t.localRotation = s.localRotation;
			if (parent != null) { t.mParent = parent; parent.kids.Add(t); }
			foreach (Component c in src.comps)
				if (!(c is Transform) && !c.gone)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = go;
					if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
					go.comps.Add(n);
					map[c] = n;
				}
			foreach (Transform k in s.kids) if (!k.gone) copyTree(k.gameObject, t, map);
			return go;
		}

		internal static bool engineType(Type t) { string a = t.Assembly.GetName().Name; return a == "UnityEngine" || a == "Plugins"; }

		// serialized fields: all fields of engine and NGUI types; public or [SerializeField] ones of the project's scripts
		internal static List<FieldInfo> fields(Type type)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engineType(t) || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && serializable(f.FieldType)) list.Add(f);
			return list;
		}

		static bool serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || engineType(t) || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in fields(from.GetType()))
			{
				object v = f.GetValue(from);
				if (v is Array)
				{
					Array a = (Array)((Array)v).Clone();
					for (int i = 0; i < a.Length; i++) a.SetValue(remap(a.GetValue(i), map), i);
					v = a;
				}
				else if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
				{
					IList l = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in (IList)v) l.Add(remap(e, map));
					v = l;
				}
				// Only Objects inside the copied tree are swapped for their copies; any other
				// value, including an instance of a [Serializable] class and the elements of
				// copied arrays and lists, stays shared with the original by reference, whereas
				// Unity's Instantiate gives the clone its own copies of such values.
				f.SetValue(to, remap(v, map));
			}
		}

		static object remap(object v, Dictionary<Object, Object> map)
		{
			Object o;
			return v is Object && map.TryGetValue((Object)v, out o) ? o : v;
		}
	}
}
