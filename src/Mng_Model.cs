/*
 * Keeps one persistent loader that returns prefabs and other assets by name, caching each result
 * in dic_res and, when bundles are used, its AssetBundle in dic_ab under the same key. Get_Object
 * rewrites the requested name by scene and game type, lowercases it, and then serves it from the
 * cache or loads it through Mng_AssetBundles. The Get_Model overloads build on it to return placed
 * instances. Clear drops both caches and unloads the bundles. It must run before a new set of
 * bundles is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Mng_Model : MonoBehaviour {
    public bool is_useAB;
    public UIAtlas[] atlas_baduk;
    public UIAtlas[] atlas_poker;
    
    /// <summary>
    /// These three shaders are looked up in Awake rather than assigned in the inspector.
    /// </summary>
    [NonSerialized]
    public Shader shader_particleAdditive;
    [NonSerialized]
    public Shader shader_particleAlphaBlended;
    [NonSerialized]
    public Shader shader_transpa;        // 콜라이드용. 안보이는 껍데기
    public Shader shader_toon;

    // value
    public Dictionary<string, UnityEngine.Object> dic_res = new Dictionary<string, UnityEngine.Object>();
    public Dictionary<string, AssetBundle> dic_ab = new Dictionary<string, AssetBundle>();

    // instance
    public static Mng_Model instance_value;
    /// <summary>
    /// Lazily finds an existing Mng_Model or creates a GameObject for one, and marks it to survive
    /// scene loads, so callers never get null.
    /// </summary>
    public static Mng_Model instance {
        get {
            if (!instance_value) {
                instance_value = FindObjectOfType(typeof(Mng_Model)) as Mng_Model;
                if (!instance_value) {
                    var obj = new GameObject();
                    obj.name = "Mng_Model";
                    instance_value = obj.AddComponent(typeof(Mng_Model)) as Mng_Model;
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
	public void Clear() {
        dic_res.Clear();

        // unload - not destroy(too critical), must call AssetBundle unload before load new ab.
        if(is_useAB) {
    		// Unload(false) frees the bundle data but leaves already loaded assets and their
    		// instances alive.
    		foreach (KeyValuePair<string, AssetBundle> ab in dic_ab) {
    			AssetBundle abundle = ab.Value;
    			if (abundle != null)
    				abundle.Unload(false);
            }
        }
        dic_ab.Clear();

        // Runs after the dictionaries are cleared, so the cached assets no longer hold references
        // and can be released.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
	#region dic res
    public Transform Get_Model(string bundleName, Vector3 initPos, Quaternion initQ) {
        Transform tmp = Get_Model(bundleName);
        if (tmp != null) {
            tmp.position = initPos;
            tmp.rotation = initQ;
        }
        return tmp;
    }
    //--------------------------------------------------------
    public Transform Get_Model(string bundleName, Vector3 initPos) {
        Transform tmp = Get_Model(bundleName);
        if (tmp != null) {
            tmp.position = initPos;
        }
        return tmp;
    }
	//--------------------------------------------------------
	public Transform Get_Model(string bundleName, Transform parentTrans) {
        // Parents the new instance and zeroes its local position at scale one, so it sits at the
        // parent's origin.
        Transform tmp = Get_Model(bundleName);
        tmp.parent = parentTrans;
        tmp.localScale = Vector3.one;
        tmp.localPosition = Vector3.zero;
        return tmp;
	}
    //--------------------------------------------------------
    public Transform Get_Model(string bundleName) {
        var obj = Get_Object(bundleName, true);
        if (obj == null)
            return null;        
        // The cast assumes the named asset is a GameObject; other asset types belong to
        // Get_Object.
        return ((GameObject)obj).transform;
    }
    /// <summary>
    /// 리소스가 있는지 매니저에 체크
    /// </summary>
    public bool Is_ExistDicRes(string bundleName) {
        if (dic_res.ContainsKey(bundleName)) {
            return true;
        }
        return false;
    }
    //--------------------------------------------------------
    public void Add_DicRes(string bundleName, UnityEngine.Object obj, AssetBundle ab) {
        // Both dictionaries use Dictionary.Add, so adding a name already present throws; callers
        // check Is_ExistDicRes first.
        dic_res.Add(bundleName, obj);
        dic_ab.Add(bundleName, ab);
    }
    //--------------------------------------------------------
	public void Remove_DicRes(string bundleName) {
        dic_res.Remove(bundleName);
        
        // The indexer throws if the name was never added; the name must be the final lowercased
        // key Get_Object stored.
        AssetBundle ab = dic_ab[bundleName];
        if (ab != null)
            ab.Unload(false);
        dic_ab.Remove(bundleName);
    }
    #endregion
    //--------------------------------------------------------
    public UnityEngine.Object Get_Object(string bundleName, bool inst) {
        if (bundleName == null || bundleName == string.Empty)
            return null;
        
        if (Mng_UI.instance.cur_sceneName == "Game") {  // 바둑에서...
            // Outside Stand games, UI paths get a "BP" variant: "UI/Popup" becomes "UI/PopupBP"
            // and then "ui/popupbp". In the Game scene the id comes from Mng_Game, and elsewhere
            // from Mng_UI, where Msgbox_Window in TotalMain also gets the suffix.
            if (Mng_Game.instance.game_id != (int)Game_Type.Stand && bundleName.Contains("UI/"))
                bundleName += "BP";
        } else {
            if ((Mng_UI.instance.game_id != (int)Game_Type.Stand && bundleName.Contains("UI/")) 
                || (Mng_UI.instance.cur_sceneName == "TotalMain" && bundleName.Contains("Msgbox_Window")))
                bundleName += "BP";
        }
        // Every key is stored and looked up in lower case, so mixed-case requests share one cache
        // entry.
        bundleName = bundleName.ToLower();
        UnityEngine.Object obj = null;
        AssetBundle ab = null;

        // 가져올 땐 무조건 소문자로만
        if (is_useAB) {
            if (Is_ExistDicRes(bundleName)) {
                obj = dic_res[bundleName];
            }
            else {
                ab = Mng_AssetBundles.instance.Load_Asset(bundleName);
                if (ab != null)
    	            obj = ab.LoadAllAssets()[0];
                
                Add_DicRes(bundleName, obj, ab);
            }
        } else {        // can't use ab
            // Without bundles, only assets already placed in dic_res can be returned.
            if (Is_ExistDicRes(bundleName)) {
                obj = dic_res[bundleName];
            }
        }
        
        // With inst true the cached asset is cloned and the cache keeps the original; with inst
        // false the shared asset itself is returned.
        if (obj != null && inst) {
            return UnityEngine.Object.Instantiate(obj);
        }
        return obj;
    }
    //--------------------------------------------------------
    private void Awake() {
        DontDestroyOnLoad(transform.gameObject);
        shader_particleAdditive = Shader.Find("FXMaker/Mask Additive");
        shader_particleAlphaBlended = Shader.Find("FXMaker/Mask Alpha Blended");
        shader_transpa = Shader.Find("Transparent/Cutout/Soft Edge Unlit");
    }
}
