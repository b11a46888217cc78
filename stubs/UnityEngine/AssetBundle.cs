// Stand-in for the Unity engine's asset bundles and WWW. A bundle here is a blank placeholder, a
// text file (stubs/patch/): its first line names its kind and asset ("scene Stand_Menu",
// "prefab Loading_Window", "clip BTN"); each further line is an object path, "!" first for an
// inactive one, then " | " and the components it carries, with plain field values:
//   Make_Room/Check_Box0 | UIToggle(group=1)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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

	// Builds the objects that a placeholder lists.
	static class Placeholder {
		internal static List<GameObject> Build(string body) {
			var made = new Dictionary<string, GameObject>();
			var roots = new List<GameObject>();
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
					foreach (var spec in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) AddSpec(go, spec);
			}
			return roots;
		}

		static void AddSpec(GameObject go, string spec) {
			int open = spec.IndexOf('(');
			var typeName = open < 0 ? spec : spec.Substring(0, open);
			var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
			if (type == null) { Engine.Error("no component type " + typeName); return; }
			var c = go.GetComponent(type) ?? go.AddComponent(type);
			if (open < 0) return;
			foreach (var pair in spec.Substring(open + 1).TrimEnd(')').Split(',')) {
				var kv = pair.Split('=');
				var f = type.GetField(kv[0]);
				var prop = f == null ? type.GetProperty(kv[0]) : null;
				var ft = f != null ? f.FieldType : prop?.PropertyType;
				if (ft == null) { Engine.Error(typeName + " has no field " + kv[0]); continue; }
				var v = ft.IsEnum ? Enum.Parse(ft, kv[1]) : Convert.ChangeType(kv[1], ft, CultureInfo.InvariantCulture);
				if (f != null) f.SetValue(c, v); else prop.SetValue(c, v);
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
