/*
 * Patch is a coroutine that downloads the list, then fetches each listed bundle in turn and keeps
 * its raw bytes in dic_bundle, keyed by the trimmed list line. It sets is_patchEnd only after
 * every line has been tried, so callers poll Is_PatchEnd before calling Load_Asset, which looks up
 * that exact key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads the asset bundles at start-up: the list "bundles.txt" from down_url, then each bundle
/// it names. Load_Asset opens a downloaded bundle by its lower-case name.
/// </summary>
public class Mng_AssetBundles : MonoBehaviour {
	public string down_url = string.Empty;
	public string test_serviceDev = string.Empty;

	// value
	private Dictionary<string, byte[]> dic_bundle = new Dictionary<string, byte[]>();
	private bool is_patchEnd;

	// instance
	public static Mng_AssetBundles instance_value;
	public static Mng_AssetBundles instance {
		get {
			// Unity's object truth test also counts a destroyed instance as missing, so a
			// destroyed singleton is found again or recreated here.
			if (!instance_value) {
				instance_value = FindObjectOfType(typeof(Mng_AssetBundles)) as Mng_AssetBundles;
				if (!instance_value) {
					var obj = new GameObject();
					obj.name = "Mng_AssetBundles";
					instance_value = obj.AddComponent(typeof(Mng_AssetBundles)) as Mng_AssetBundles;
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
	public IEnumerator Patch() {
		is_patchEnd = false;
		WWW list = new WWW(down_url + "bundles.txt");
		yield return list;
		if (list.error != null) {
			UnityEngine.Debug.LogError("patch list " + down_url + ": " + list.error);
			// Leaving here keeps is_patchEnd false, so Is_PatchEnd does not report completion for
			// this run.
			yield break;
		}
		foreach (string line in list.text.Split('\n')) {
			// Trim also drops the '\r' that Windows line ends leave after splitting on '\n'.
			string bundleName = line.Trim();
			if (bundleName == string.Empty || bundleName.StartsWith("#"))
				continue;
			WWW www = new WWW(down_url + bundleName);
			while (!www.isDone)
				yield return null;
			// A failed bundle is only logged, and the loop goes on; Load_Asset later reports that
			// name as not in the patch.
			if (www.error != null)
				UnityEngine.Debug.LogError("patch " + bundleName + ": " + www.error);
			else
				dic_bundle[bundleName] = www.bytes;
		}
		is_patchEnd = true;
	}
	//--------------------------------------------------------
	public bool Is_PatchEnd() {
		return is_patchEnd;
	}
	//--------------------------------------------------------
	public AssetBundle Load_Asset(string bundleName) {
		byte[] bytes;
		if (!dic_bundle.TryGetValue(bundleName, out bytes)) {
			UnityEngine.Debug.LogError("bundle " + bundleName + " is not in the patch");
			return null;
		}
		return AssetBundle.LoadFromMemory(bytes);
	}
}
