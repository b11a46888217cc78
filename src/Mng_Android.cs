using UnityEngine;

/// <summary>
/// Bridge to the Android Java plug-in. Call_Android asks it for a device value; the answer comes
/// back later into the matching field. Off Android the fields stay empty.
/// </summary>
public class Mng_Android : MonoBehaviour {
	public string account_google = string.Empty;
	public string android_id = string.Empty;
	public string mac_adress = string.Empty;
	public string serial_number = string.Empty;
	public string GCM_regID = string.Empty;

	// instance
	public static Mng_Android instance_value;
	public static Mng_Android instance {
		get {
			if (!instance_value) {
				instance_value = FindObjectOfType(typeof(Mng_Android)) as Mng_Android;
				if (!instance_value) {
					var obj = new GameObject();
					obj.name = "Mng_Android";
					instance_value = obj.AddComponent(typeof(Mng_Android)) as Mng_Android;
				}
				DontDestroyOnLoad(instance_value.transform.gameObject);
			}
			return instance_value;
		}
		set {
			instance_value = value;
		}
	}
	//--------------------------------------------------------
	public void Call_Android(string method, string arg) {
#if UNITY_ANDROID
		using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call(method, arg);
		}
#endif
	}
}
