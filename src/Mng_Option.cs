/*
 * Persists user options and saved login details as six text lines in option.dat under the
 * persistent data path. The lines are stored in the order bgm, eff, is_saveAccount, save_account,
 * save_pass, auto_open, and every write uses that order. Create writes the defaults on first run
 * and then reads the file back and applies volumes. The setting and account savers update the
 * fields and rewrite the whole file. Awake must have set the path before any of these run.
 */
using UnityEngine;
using System.IO;

public class Mng_Option : MonoBehaviour {
	// file
    private string path;
    
    // data
	public string bgm = "100";
	/// <summary>
	/// Stored as text and parsed with float.Parse in Apply_Option, so it must stay a number string.
	/// </summary>
	public string eff = "100";
    public string is_saveAccount = "False";
    public string save_account = string.Empty;
    public string save_pass = string.Empty;
    public string auto_open = "False";
    
    // value
    private bool is_create;

	// instance
    public static Mng_Option instance_value;
    public static Mng_Option instance {
        get {
            if (!instance_value) {
                instance_value = FindObjectOfType(typeof(Mng_Option)) as Mng_Option;
                if (!instance_value) {
                    GameObject obj = new GameObject();
                    obj.name = "Mng_Option";
                    instance_value = obj.AddComponent(typeof(Mng_Option)) as Mng_Option;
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
	private void Awake() {
        path = Application.persistentDataPath + "/option.dat";
    }
	//--------------------------------------------------------
	public void Create() {
	    // Guards so repeated calls only load and apply the file once per instance.
	    if (is_create)
	        return;
	    is_create = true;

		if (!File.Exists (path)) {		// 첫시작이면 저장
			Save_File();
		}

		Apply_Option ();
	}
    /// <summary>
    /// 기본값으로 읽어와저장시 option.dat파일 쓰기
    /// </summary>
    public void Save_File() {
		// File.Create truncates an existing file, so all six current field values are rewritten
		// each time.
		FileStream fs = File.Create (path);

		StreamWriter sw = new StreamWriter (fs);
		sw.WriteLine(bgm);
		sw.WriteLine(eff);
        sw.WriteLine(is_saveAccount);
        sw.WriteLine(save_account);
        sw.WriteLine(save_pass);
        sw.WriteLine(auto_open);
		sw.Flush();
		sw.Close ();
		fs.Close ();
    }
	//--------------------------------------------------------
	public void Apply_Option() {
		StreamReader sr = File.OpenText (path);
		bgm = sr.ReadLine();
		eff = sr.ReadLine();
        is_saveAccount = sr.ReadLine();
        save_account = sr.ReadLine();
        save_pass = sr.ReadLine();
        auto_open = sr.ReadLine();
		sr.Close ();

        // volume apply after file read.
		float c_bgm = float.Parse(bgm);
		float c_eff = float.Parse(eff);
        Mng_Sound.instance.Set_Vol (c_bgm, c_eff);		// bgm, effect
        
        // Ties the UI root's minimum height to the current screen height each time options are
        // applied.
        GameObject.Find("UI Root").GetComponent<UIRoot>().minimumHeight = Screen.height;
	}

	//--------------------------------------------------------
    /// <summary>
    /// 옵션 설정창에서 볼륨값 변경시
    /// </summary>
	public void Save_Setting(string changeBgm, string changeEff, string autoOpen) {
        bgm = changeBgm;
        eff = changeEff;
        auto_open = autoOpen;
        
        Save_File();
        
		// Reading back the just-written file applies the new volumes at once.
		Apply_Option ();	// 옵션창에서는 바로 저장된 옵션으로 변경가능해야함.
	}

    /// <summary>
    /// 로그인창 아이디,패스워드 저장시
    /// </summary>
	public void Save_Account(bool saveID, string account, string pass) {
        is_saveAccount = saveID.ToString();
        save_account = account;
        save_pass = pass;

        // Writes the same six-line layout as Save_File but does not call Apply_Option, since
        // volumes are unchanged.
        StreamWriter sw = new StreamWriter(path);
        sw.WriteLine(bgm);
        sw.WriteLine(eff);
        sw.WriteLine(is_saveAccount);
        sw.WriteLine(save_account);
        sw.WriteLine(save_pass);
        sw.WriteLine(auto_open);
        sw.Flush();
		sw.Close ();
	}
}
