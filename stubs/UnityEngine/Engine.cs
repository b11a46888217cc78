// Stand-in for the Unity engine: the host side of the runtime. The frame loop (Start, FixedUpdate,
// Update, coroutines, OnGUI, then destruction at the frame's end), scene loading, and the screen dump
// that stands for the renderer. Not part of Unity's API: the Player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	// What a widget shows, for the screen dump.
	public interface IDumpable { string Describe(); }

	public static class Engine {
		public static TextWriter Out = Console.Out;
		public static string dataPath = ".";
		public static int frameCount;
		public static bool quitRequested;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<string> guiText = new List<string>();
		internal static bool buildingAsset;
		internal static bool loading;	// objects being made together are awoken together, after
		static readonly Dictionary<string, Action> builtInScenes = new Dictionary<string, Action>();
		static string pendingScene;
		static float fixedTime;

		public static void Print(string line) { Out.WriteLine(line); }
		public static void Error(string line) { Out.WriteLine("error: " + line); }

		// Clears every object and scene: a fresh engine, for the next run in the same process.
		public static void Reset() {
			foreach (var go in roots.ToArray()) Kill(go);
			roots.Clear(); pendingDestroy.Clear(); coroutines.Clear(); guiText.Clear(); builtInScenes.Clear();
			AssetBundle.scenes.Clear();
			pendingScene = null; frameCount = 0; quitRequested = false; fixedTime = 0;
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
			PlayerPrefs.loaded = null;
		}

		// A scene that the host builds itself (Intro); bundle scenes come from AssetBundle.
		public static void AddScene(string name, Action build) { builtInScenes[name] = build; }

		public static void LoadLevel(string name) { pendingScene = name; }

		public static void Frame(float dt) {
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			if (pendingScene != null) LoadPending();	// asked for in the last frame or between frames
			var live = Behaviours();
			foreach (var b in live)
				if (!b.started && b.IsAlive && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					if (Call(b, "Start", null, out object r) && r is IEnumerator e) StartCoroutine(b, e, null);
				}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
				Message(live, "FixedUpdate");
			Message(live, "Update");
			foreach (var co in coroutines.ToArray()) {
				if (co.done || co.waitUntil > Time.time || co.waitFrame >= frameCount || (co.waitFor != null && !co.waitFor.done)) continue;
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
			guiText.Clear();
			Message(live, "OnGUI");
			DestroyPending();
		}

		static void Message(List<MonoBehaviour> live, string name) {
			foreach (var b in live)
				if (b.started && b.IsAlive && b.enabled && b.gameObject.activeInHierarchy) Call(b, name, null, out _);
		}

		static List<MonoBehaviour> Behaviours() {
			return AllComponents().OfType<MonoBehaviour>().ToList();
		}

		public static IEnumerable<GameObject> Objects() { return AllObjects(); }
		internal static IEnumerable<GameObject> AllObjects() {
			var stack = new Stack<Transform>(roots.ToArray().Reverse().Select(g => g.transform));
			while (stack.Count > 0) {
				var t = stack.Pop();
				if (!t.gameObject.IsAlive) continue;
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
			}
		}
		internal static IEnumerable<Component> AllComponents() {
			return AllObjects().SelectMany(g => g.components.ToArray()).Where(c => c.IsAlive);
		}

		internal static Component FindInChildren(GameObject go, Type type) {
			var c = go.GetComponent(type);
			if (c != null) return c;
			foreach (var child in go.transform.children.ToArray()) {
				c = FindInChildren(child.gameObject, type);
				if (c != null) return c;
			}
			return null;
		}

		// Awake runs once, when the object is first active in a scene.
		internal static void Awake(Component c) {
			if (c.awoken || !(c is MonoBehaviour)) return;
			c.awoken = true;
			Call(c, "Awake", null, out _);
		}
		internal static void AwakeTree(GameObject go) {
			if (!go.inScene || !go.activeInHierarchy || loading) return;
			foreach (var c in go.components.ToArray()) if (c.IsAlive) Awake(c);
			foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		// Calls a method by name (any access), with the value when it takes a parameter.
		internal static bool Call(object target, string name, object value, out object result) {
			result = null;
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var m)) {
				for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				Exception(e.InnerException);
			}
			return true;
		}

		// An exception in a script is printed, as Unity logs it, and the frame goes on.
		public static void Exception(Exception e) {
			Error(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			var co = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs a coroutine to its next yield.
		static void Step(Coroutine co) {
			if (!co.owner.IsAlive || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			bool more;
			try { more = co.routine.MoveNext(); } catch (Exception e) { Exception(e); more = false; }
			if (!more) { co.done = true; return; }
			co.waitFor = null;
			co.waitUntil = 0;
			co.waitFrame = frameCount;
			switch (co.routine.Current) {
				case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; break;
				case Coroutine c: co.waitFor = c; break;
				case IEnumerator e: co.waitFor = StartCoroutine(co.owner, e, null); break;
			}
		}

		internal static void StopInactiveCoroutines() {
			foreach (var co in coroutines)
				if (co.owner.IsAlive && !co.owner.gameObject.activeInHierarchy) co.done = true;
		}

		static void DestroyPending() {
			foreach (var o in pendingDestroy.ToArray()) Kill(o);
			pendingDestroy.Clear();
			coroutines.RemoveAll(co => co.done || !co.owner.IsAlive);
		}

		static void Kill(Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
				foreach (var c in go.components) c.destroyed = true;
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				else roots.Remove(go);
			} else if (o is Component c) {
				if (c is Transform) return;
				c.go?.components.Remove(c);
			}
			o.destroyed = true;
		}

		// The scene change: every object not kept with DontDestroyOnLoad goes, then the scene is built and awoken.
		static void LoadPending() {
			string name = pendingScene;
			pendingScene = null;
			DestroyPending();
			foreach (var go in roots.ToArray()) if (!go.persistent) Kill(go);
			coroutines.RemoveAll(co => !co.owner.IsAlive);
			var before = new HashSet<GameObject>(roots);
			loading = true;
			try {
				if (builtInScenes.TryGetValue(name, out var build)) build();
				else if (AssetBundle.scenes.TryGetValue(name, out var text)) Placeholder.Build(text);
				else { Error("scene " + name + " is not in a loaded bundle"); return; }
			} finally { loading = false; }
			Application.loadedLevelName = name;
			foreach (var go in roots.ToArray()) if (!before.Contains(go)) AwakeTree(go);
		}

		// Instantiate: a copy of the hierarchy, its components' plain fields copied and their
		// references into the copied hierarchy pointed at the copies.
		internal static GameObject Clone(GameObject original) {
			var map = new Dictionary<Object, Object>();
			loading = true;
			GameObject copy;
			try {
				copy = CloneTree(original, null, map);
				copy.name = original.name + "(Clone)";
				foreach (var pair in map)
					if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
			} finally { loading = false; }
			AwakeTree(copy);
			return copy;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			bool asset = buildingAsset;
			buildingAsset = false;
			var go = new GameObject(src.name) { activeSelfValue = src.activeSelfValue };
			buildingAsset = asset;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (var c in src.components.Skip(1)) {
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.go = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map) {
			if (src is Behaviour b) ((Behaviour)dst).enabledValue = b.enabledValue;
			for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue(src);
					if (v is Object o) f.SetValue(dst, map.TryGetValue(o, out var m) ? m : o);
					else if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(dst, v);
				}
		}

		// The screen dump: the active objects on screen (Hide moves things off by 10000), with what
		// each widget shows, then the OnGUI text of the last frame.
		public static string Dump() {
			var sb = new StringBuilder();
			foreach (var go in roots.ToArray()) DumpTree(go.transform, 0, sb);
			foreach (var line in guiText) sb.AppendLine("[gui] " + line);
			return sb.ToString();
		}
		static void DumpTree(Transform t, int depth, StringBuilder sb) {
			if (!t.gameObject.IsAlive || !t.gameObject.activeSelf) return;
			var p = t.position;
			if (Math.Abs(p.x) > 5000 || Math.Abs(p.z) > 5000) return;
			var shows = t.gameObject.components.OfType<IDumpable>().Select(d => d.Describe()).Where(s => s != null);
			sb.Append(' ', depth * 2).Append(t.name);
			foreach (var s in shows) sb.Append("  ").Append(s);
			sb.AppendLine();
			foreach (var c in t.children.ToArray()) DumpTree(c, depth + 1, sb);
		}
	}
}
