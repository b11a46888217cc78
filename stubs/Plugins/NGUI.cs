// Stand-in for the NGUI plug-in: the widgets the game calls, with what each shows for the screen dump.
// No layout, atlas art or input camera: the Player clicks, types and presses by name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRect : MonoBehaviour {
	public float alpha = 1f;
}

public class UIWidget : UIRect {
	public int width = 100;
	public int height = 100;
	public int depth;
	public void SetDimensions(int w, int h) { width = w; height = h; }
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget, IDumpable {
	public string spriteName = "";
	public UIAtlas atlas;
	public string Describe() { return enabled && spriteName.Length > 0 ? "sprite=" + spriteName : null; }
}

public class UILabel : UIWidget, IDumpable {
	public string text = "";
	public Color color = new Color(1, 1, 1);
	public string Describe() { return enabled ? "\"" + (text ?? "").Replace("\n", "\\n") + "\"" : null; }
}

public class UIAtlas : MonoBehaviour { }

public class UIRoot : MonoBehaviour {
	public int minimumHeight = 320;
}

public class UIPanel : UIRect { }

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer {
	public enum State { Normal, Hover, Pressed, Disabled }
	protected State state = State.Normal;
	public void SetState(State s, bool instant) { state = s; }
}

public class UIButton : UIButtonColor, IDumpable {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite, hoverSprite, pressedSprite;

	// Sent by the input camera (here the Player's click).
	void OnClick() {
		if (enabled) EventDelegate.Execute(onClick);
		else Engine.Print(name + " is disabled");
	}
	public string Describe() { return enabled && state != State.Disabled ? "[button]" : "[button disabled]"; }
}

public class UIToggle : UIWidgetContainer, IDumpable {
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool isOn;

	static UIToggle current;

	// Turning one toggle of a group on turns the others off; a change runs onChange, except one
	// made from inside another toggle's onChange.
	public bool value {
		get { return isOn; }
		set {
			if (isOn == value) return;
			if (value && group != 0)
				foreach (var t in All().Where(t => t != this && t.group == group && t.isOn)) t.value = false;
			isOn = value;
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = null; }
		}
	}
	static IEnumerable<UIToggle> All() {
		return FindObjectsOfType(typeof(UIToggle)).Cast<UIToggle>().Where(t => t.gameObject.activeInHierarchy);
	}
	public static UIToggle GetActiveToggle(int group) {
		return All().FirstOrDefault(t => t.group == group && t.isOn);
	}
	public string Describe() { return isOn ? "[x]" : "[ ]"; }
}

public class UIInput : MonoBehaviour, IDumpable {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string text = "";
	public string value {
		get { return text; }
		set {
			if (text == (value ?? "")) return;
			text = value ?? "";
			EventDelegate.Execute(onChange);
		}
	}
	public string Describe() { return "input=\"" + text + "\""; }
}

public class UIProgressBar : UIWidgetContainer {
	public float value;
}

public class UIScrollBar : UIProgressBar {
	public float barSize = 1f;
}
