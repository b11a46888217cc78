// Stand-in for the plug-ins other than NGUI: the web view (prints its URL and visibility), OneSignal,
// the Android native singleton and its push service (no device: nothing registers), and CEvent.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour, IDumpable {
	string url;
	bool visible;
	public void Init(Action<string> callback) { }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void LoadURL(string url) { this.url = url; Engine.Print("[webview] " + url); }
	public void SetVisibility(bool visible) { this.visible = visible; Engine.Print("[webview] " + (visible ? "shown " : "hidden ") + url); }
	// On screen while the component lives and is visible (destroying it closes the view).
	public string Describe() { return visible ? "web view " + url : null; }
}

public class OneSignal {
	public enum LOG_LEVEL { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }
	public delegate void NotificationReceived(string message, System.Collections.Generic.Dictionary<string, object> additionalData, bool isActive);
}

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instanceValue;
	public static T instance {
		get {
			if (instanceValue == null) instanceValue = new GameObject(typeof(T).Name).AddComponent<T>();
			return instanceValue;
		}
	}
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService> {
	public void addEventListener(string eventName, Action handler) { }
	public void RgisterDevice() { Engine.Print("[push] no device to register"); }
	public void InitPushNotifications() { }
}

namespace UnionAssets.FLE {
	public class CEvent { }
}
