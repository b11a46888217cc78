// The Player: the host's part that Unity plays. It builds the Intro scene from the settings,
// runs the engine stand-in's frames and carries out typed commands between them.
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Host {
	public readonly Dictionary<string, string> settings = new Dictionary<string, string>();
	float waitLeft;

	public Host(string settingsPath, params string[] overrides) {
		var here = Path.GetDirectoryName(Path.GetFullPath(settingsPath));
		foreach (var line in File.ReadAllLines(settingsPath).Concat(overrides)) {
			var l = line.Trim();
			int eq = l.IndexOf('=');
			if (l.StartsWith("#") || eq < 0) continue;
			settings[l.Substring(0, eq)] = l.Substring(eq + 1).Replace("{here}", here);
		}
	}

	// A fresh engine, then the Intro scene: UI Root (Mng_Intro, the Camera, Sprite_Background)
	// and the object holding the managers with the settings' values.
	public void Start() {
		Engine.Reset();
		Engine.dataPath = settings.GetValueOrDefault("Player.data", "data");
		Directory.CreateDirectory(Engine.dataPath);
		Application.version = settings.GetValueOrDefault("Application.version", "1.0.0");
		Engine.AddScene("Intro", () => {
			var root = new GameObject("UI Root");
			root.AddComponent<UIRoot>();
			root.AddComponent<Mng_Intro>();
			var cam = new GameObject("Camera");
			cam.transform.parent = root.transform;
			cam.SetActive(false);
			new GameObject("Sprite_Background").transform.parent = root.transform;
			root.transform.FindChild("Sprite_Background").GetComponent<UISprite>();
			var managers = new GameObject("Managers");
			Apply(managers.AddComponent<Mng_UI>());
			Apply(managers.AddComponent<Mng_TCP>());
			Apply(managers.AddComponent<Mng_AssetBundles>());
			Apply(managers.AddComponent<Mng_Android>());
			// The atlases the inspector names: blank, as all art is here.
			var model = managers.AddComponent<Mng_Model>();
			model.atlas_baduk = new[] { managers.AddComponent<UIAtlas>() };
			model.atlas_poker = new[] { managers.AddComponent<UIAtlas>() };
		});
		Engine.LoadLevel("Intro");
		Engine.Frame(0);
	}

	void Apply(Component c) {
		var prefix = c.GetType().Name + ".";
		foreach (var kv in settings.Where(kv => kv.Key.StartsWith(prefix))) {
			var f = c.GetType().GetField(kv.Key.Substring(prefix.Length));
			if (f == null) { Engine.Error("settings: no field " + kv.Key); continue; }
			f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv.Value)
				: Convert.ChangeType(kv.Value, f.FieldType, CultureInfo.InvariantCulture));
		}
	}

	public bool Waiting { get { return waitLeft > 0; } }
	public void Tick(float dt) {
		waitLeft -= dt;
		Engine.Frame(dt);
	}

	// One typed command; errors are printed, never thrown. Returns false on quit.
	public bool Command(string line) {
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try {
			switch (words[0]) {
				case "quit": return false;
				case "show": Engine.Print(Engine.Dump().TrimEnd()); break;
				case "wait": waitLeft = float.Parse(words[1], CultureInfo.InvariantCulture); break;
				case "click" when words.Length == 2: Find(words[1])?.transform.SendMessage("OnClick"); break;
				case "click": Handler(words); break;
				case "type": {
					var go = Find(words[1]);
					if (go != null) go.GetComponent<UIInput>().value = line.Trim().Split(' ', 3).ElementAtOrDefault(2) ?? "";
					break;
				}
				case "check": { var go = Find(words[1]); if (go != null) go.GetComponent<UIToggle>().value = true; break; }
				case "press": {
					var go = Find(words[1]);
					go?.transform.SendMessage("OnPress", true);
					go?.transform.SendMessage("OnPress", false);
					break;
				}
				default: Engine.Error("unknown command " + words[0]); break;
			}
		} catch (Exception e) {
			Engine.Error(e.Message);
		}
		return !Engine.quitRequested;
	}

	// Buttons that the game's scenes wire to Mng_Event: HANDLER(NAME, ARG…), each a named object.
	// A disabled UIButton does not fire, as with a click.
	void Handler(string[] words) {
		var m = typeof(Mng_Event).GetMethod(words[2]);
		if (m == null) { Engine.Error("Mng_Event has no " + words[2]); return; }
		var names = words.Skip(3).Prepend(words[1]).ToArray();
		var args = new object[m.GetParameters().Length];
		for (int i = 0; i < args.Length && i < names.Length; i++) {
			var go = Find(names[i]);
			if (go == null) return;
			args[i] = go.transform;
		}
		if (((Transform)args[0]).GetComponent(typeof(UIButton)) is UIButton b && !b.enabled) {
			Engine.Print(words[1] + " is disabled");
			return;
		}
		try { m.Invoke(Mng_Event.instance, args); } catch (TargetInvocationException e) { Engine.Exception(e.InnerException); }
	}

	// An object by name or by the end of its path ("Reg_Main/Btn_X"); the newest when several match.
	public static GameObject Find(string path) {
		var found = Engine.Objects().Where(g => g.activeInHierarchy && PathOf(g.transform).EndsWith("/" + path)).LastOrDefault();
		if (found == null) Engine.Error("no object " + path);
		return found;
	}
	static string PathOf(Transform t) { return (t.parent == null ? "" : PathOf(t.parent)) + "/" + t.name; }
}
