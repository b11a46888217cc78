using UnityEngine;
using System.Collections;

/// <summary>
/// Scene changes. Load_Level loads "Scene/Name" (from its bundle when is_useAB), lets the new
/// scene's Awake and Start run, then calls the caller's Load_LevelEnd.
/// </summary>
public class Mng_LoadLevel : MonoBehaviour {
	public bool is_useAB;

	// instance
	public static Mng_LoadLevel instance_value;
	public static Mng_LoadLevel instance {
		get {
			if (!instance_value) {
				instance_value = FindObjectOfType(typeof(Mng_LoadLevel)) as Mng_LoadLevel;
				if (!instance_value) {
					var obj = new GameObject();
					obj.name = "Mng_LoadLevel";
					instance_value = obj.AddComponent(typeof(Mng_LoadLevel)) as Mng_LoadLevel;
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
	public void Load_Level(MonoBehaviour caller, string scenePath, int mode) {
		StartCoroutine(Load_LevelCo(caller, scenePath));
	}
	//--------------------------------------------------------
	private IEnumerator Load_LevelCo(MonoBehaviour caller, string scenePath) {
		// must call AssetBundle unload before load new ab.
		Mng_Model.instance.Clear();

		AssetBundle ab = null;
		if (is_useAB)
			ab = Mng_AssetBundles.instance.Load_Asset(scenePath.ToLower());

		Application.LoadLevel(scenePath.Substring(scenePath.LastIndexOf('/') + 1));
		yield return null;		// loaded at the end of that frame; Start runs before this resumes

		if (ab != null)
			ab.Unload(false);
		caller.SendMessage("Load_LevelEnd");
	}
}
