// Stand-in for the Unity engine's asset bundles and WWW. A bundle here is a blank placeholder, a
// text file (stubs/patch/): its first line names its kind and asset ("scene Stand_Menu",
// "prefab Loading_Window", "clip BTN"); each further line is an object path, "!" first for an
// inactive one, then " | " and the components it carries, with plain field values, "x;y;z"
// vectors and "@path" references to other objects of the same file:
//   Make_Room/Check_Box0 | UIToggle(group=1)
//   Scroll_ViewRoomList | Room_ListReUse(m_ListView=@Scroll_ViewRoomList) CUIListView
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public class AssetBundle : Object {
		internal static readonly Dictionary<string, string> scenes = new Dictionary<string, string>();
		string kind, assetName, body;
		Object[] assets;

		public static AssetBundle LoadFromMemory(byte[] binary) {
			var text = Encoding.UTF8.GetString(binary).Replace("\r", "");
			var lines = text.Split('\n').Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToList();
			var head = lines.Count > 0 ? lines[0].Split(new[] { ' ' }, 2) : new string[0];
			if (head.Length != 2 || !new[] { "scene", "prefab", "clip" }.Contains(head[0])) {
				Engine.Error("not a placeholder bundle");
				return null;
			}
			var ab = new AssetBundle { kind = head[0], assetName = head[1].Trim(), body = string.Join("\n", lines.Skip(1)) };
			ab.name = ab.assetName;
			if (ab.kind == "scene") scenes[ab.assetName] = ab.body;
			return ab;
		}

		public Object[] LoadAllAssets() {
			if (assets == null) {
				if (kind == "clip") assets = new Object[] { new AudioClip { name = assetName } };
				else if (kind == "prefab") {
					Engine.buildingAsset = true;
					try { assets = Placeholder.Build(body).Take(1).ToArray(); } finally { Engine.buildingAsset = false; }
				} else assets = new Object[0];
			}
			return assets;
		}

		public void Unload(bool unloadAllLoadedObjects) {
			if (kind == "scene") scenes.Remove(assetName);
		}
	}

	// Builds the objects that a placeholder lists. A value "@path" is a reference to the object at
	// that path (or its component of the field's type); "x;y;z" is a Vector3.
	static class Placeholder {
		internal static List<GameObject> Build(string body) {
			var made = new Dictionary<string, GameObject>();
			var roots = new List<GameObject>();
			var refs = new List<Action>();
			foreach (var raw in body.Split('\n')) {
				var parts = raw.Split(new[] { " | " }, 2, StringSplitOptions.None);
				var path = parts[0].Trim();
				bool inactive = path.StartsWith("!");
				if (inactive) path = path.Substring(1);
				GameObject go = null;
				var sofar = "";
				foreach (var seg in path.Split('/')) {
					sofar = sofar.Length == 0 ? seg : sofar + "/" + seg;
					if (!made.TryGetValue(sofar, out var next)) {
						next = new GameObject(seg);
						if (go != null) next.transform.parent = go.transform;
						else roots.Add(next);
						made[sofar] = next;
					}
					go = next;
				}
				go.activeSelfValue = !inactive;
				if (parts.Length == 2)
					foreach (var spec in Specs(parts[1])) AddSpec(go, spec, made, refs);
			}
			foreach (var r in refs) r();
			return roots;
		}

		// Components are separated by spaces outside their parentheses.
		static IEnumerable<string> Specs(string text) {
			int depth = 0, start = 0;
			for (int i = 0; i <= text.Length; i++) {
				if (i == text.Length || (text[i] == ' ' && depth == 0)) {
					if (i > start) yield return text.Substring(start, i - start);
					start = i + 1;
				} else if (text[i] == '(') depth++;
				else if (text[i] == ')') depth--;
			}
		}

		// Among the loaded assemblies and those they reference (the game's may not be loaded yet).
		static Type FindType(string name) {
			var all = AppDomain.CurrentDomain.GetAssemblies();
			return typeof(Object).Assembly.GetType("UnityEngine." + name)
				?? all.Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
				?? all.SelectMany(a => a.GetReferencedAssemblies()).Select(n => Assembly.Load(n).GetType(name)).FirstOrDefault(t => t != null);
		}

		static void AddSpec(GameObject go, string spec, Dictionary<string, GameObject> made, List<Action> refs) {
			int open = spec.IndexOf('(');
			var typeName = open < 0 ? spec : spec.Substring(0, open);
			var type = FindType(typeName);
			if (type == null) { Engine.Error("no component type " + typeName); return; }
			var c = go.GetComponent(type) ?? go.AddComponent(type);
			if (open < 0) return;
			foreach (var pair in spec.Substring(open + 1, spec.Length - open - 2).Split(',')) {
				var kv = pair.Split(new[] { '=' }, 2);
				var f = type.GetField(kv[0]);
				var prop = f == null ? type.GetProperty(kv[0]) : null;
				var ft = f != null ? f.FieldType : prop?.PropertyType;
				if (ft == null) { Engine.Error(typeName + " has no field " + kv[0]); continue; }
				Action<object> set = v => { if (f != null) f.SetValue(c, v); else prop.SetValue(c, v); };
				var text = kv[1];
				if (text.StartsWith("@")) {
					refs.Add(() => {
						if (!made.TryGetValue(text.Substring(1), out var target)) { Engine.Error("no object " + text); return; }
						set(ft == typeof(GameObject) ? target : (object)target.GetComponent(ft));
					});
				} else if (ft == typeof(Vector3)) {
					var xyz = text.Split(';').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
					set(new Vector3(xyz[0], xyz[1], xyz[2]));
				} else set(ft.IsEnum ? Enum.Parse(ft, text) : Convert.ChangeType(text, ft, CultureInfo.InvariantCulture));
			}
		}
	}

	// Reads file:// URLs (the patch server's stand-in); there is no other network.
	public class WWW {
		public readonly byte[] bytes;
		public readonly string error;
		public WWW(string url) {
			try {
				if (!url.StartsWith("file://")) throw new IOException("only file:// URLs can be fetched here");
				bytes = File.ReadAllBytes(new Uri(url).LocalPath);
			} catch (Exception e) {
				error = e.Message;
				bytes = new byte[0];
			}
		}
		public bool isDone { get { return true; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}
}
