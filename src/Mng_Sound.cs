/*
 * Plays sound effects from a pool of ten AudioSources and music from a separate bgm source, all
 * parented under this persistent object. Awake sizes the pool and name arrays, but Init must run
 * before any play or volume call because it creates the sources. load_clipName records which clip
 * each slot last held, so an idle slot can replay it without loading again. Volumes come from
 * Mng_Option through Set_Vol. StopAll tears everything down and rebuilds it through Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mng_Sound : MonoBehaviour {
    public bool is_useAB;

    // value
    private Dictionary<string, int> dic_sid = new Dictionary<string, int>();
    private int size_s;
    private AudioSource[] audio_s;
    private AudioSource audio_bgm;
    private float vol_bgm;
    private float vol_sound;
    /// <summary>
    /// One entry per pool slot, in step with audio_s; an empty string means the slot holds no clip.
    /// </summary>
    private string[] load_clipName;     // 같은 이팩트의 과루프 방지.

    // instance
    public static Mng_Sound instance_value;
    public static Mng_Sound instance {
        get {
            if (!instance_value) {
                instance_value = FindObjectOfType(typeof(Mng_Sound)) as Mng_Sound;
                if (!instance_value) {
                    var obj = new GameObject();
                    obj.name = "Mng_Sound";
                    instance_value = obj.AddComponent(typeof(Mng_Sound)) as Mng_Sound;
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
    public void Set_Vol(float volbgm, float volsound) {
        vol_bgm = volbgm;
        vol_sound = volsound;
        
        // In the Game scene the bgm volume is left as is, and only vol_bgm is updated for the next
        // resume or play.
        if(Mng_UI.instance.cur_sceneName != "Game")
        	audio_bgm.volume = vol_bgm;
        
        for (int i=0; i < size_s; i++)
            audio_s[i].volume = vol_sound;
    }

	private void Awake() {
        vol_bgm = 1.0f;
        vol_sound = 1.0f;
        size_s = 10;
        audio_s = new AudioSource[size_s];
        load_clipName = new string[size_s];
	}
	void Start () {
	}
    //--------------------------------------------------------
    public void Init() {
        for (int i = 0; i < size_s; i++) {
    		// Each pool slot is an instance of the Audio_SourceModel prefab from Mng_Model, so
    		// that model must be loadable.
    		var trans = Mng_Model.instance.Get_Model("Audio_SourceModel");
    		trans.parent = transform;
    		audio_s[i] = trans.GetComponent<AudioSource>();
    		audio_s[i].Stop();
    		audio_s[i].loop = false;
    		audio_s[i].playOnAwake = false;
    		audio_s[i].volume = vol_sound;
        }
        
        var obj = new GameObject("bgm");
        obj.transform.parent = transform;
        audio_bgm = new AudioSource();
        audio_bgm = obj.AddComponent<AudioSource>();
        audio_bgm.Stop();
        audio_bgm.loop = false;
        audio_bgm.playOnAwake = false;
        audio_bgm.volume = vol_bgm;
    }
    //--------------------------------------------------------
	public void StopAll(){
		for (int i=0; i< size_s; i++) {
            audio_s[i].Stop();
            audio_s[i].clip = null;
            load_clipName[i] = string.Empty;
		}
		Stop_BGM();

		// The bgm child and every other child are destroyed, and Init then builds fresh sources.
		// Destroy takes effect at frame end, and the new children are added after the loop, so
		// they are not removed.
		if(transform.FindChild("bgm") != null)
			Destroy(transform.FindChild("bgm").gameObject);

        // child destroy.
        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            if(child != null) 
    			Destroy(child.gameObject);
        }
        
        Init();
	}
    //--------------------------------------------------------
	public void Stop (string sname){
		for (int i=0; i<size_s; i++) {
            // Stops only the first playing slot holding this name; other slots with the same clip
            // keep playing.
            if(load_clipName[i] == sname) {
                if(audio_s[i].isPlaying) {
    				audio_s[i].Stop();
    				break;
                }
            }
		}
	}
    //--------------------------------------------------------
	public void Play (string sname) {
        // Effects are skipped only when eff is exactly "false"; numeric volume strings still play.
        if (Mng_Option.instance.eff == "false")        // 사운드 OFF시 소리안들림.
            return;
        StartCoroutine(Play_Co(sname, false));
	}
    //--------------------------------------------------------
    public void Play_Loop(string sname) {
        if (Mng_Option.instance.eff == "false")        // 사운드 OFF시 소리안들림.
            return;
        StartCoroutine(Play_Co(sname, true));
    }
    //--------------------------------------------------------
    private IEnumerator Play_Co(string sname, bool loop) {
        // While resumed_recvProto is not -1, effect requests are dropped silently.
        if (Mng_TCP.instance.resumed_recvProto != -1)
            yield break;
        
        AudioClip clip = null;
        int i = 0;
        
        // same clip check
        for (i=0; i<size_s; i++) {
            // First reuses an idle slot that already holds this clip, avoiding another load
            // through Mng_Model.
            if(!audio_s[i].isPlaying && load_clipName[i] == sname){     // please use 'stop' before again using.
                audio_s[i].Play();
                audio_s[i].loop = loop;
                load_clipName[i] = sname;
                audio_s[i].spatialBlend = 0.0f; 
                yield break;
            }
        }

        // load clip 
        if(is_useAB)
            clip = (AudioClip)Mng_Model.instance.Get_Object(sname, false);     // 프리팹에 여기스트립트 추가하지 말것..이름 비교

        if (clip == null || clip.loadState == AudioDataLoadState.Failed)
            yield break;
        
        
        // Takes the first idle slot; with all ten slots playing, the sound is dropped.
        for (i=0; i<size_s; i++) {
            if(!audio_s[i].isPlaying) { 
    			audio_s[i].clip = clip;
    			audio_s[i].Play();
    			audio_s[i].loop = loop;
                load_clipName[i] = sname;
                audio_s[i].spatialBlend = 0.0f;
                yield break;
            }
        }
    }
    //--------------------------------------------------------
	public void Play_BGM (string sname) {
        if (audio_bgm == null)
            return;
            
        // Resuming first restores the volume muted by Stop_BGM, so a request for the track already
        // playing only unmutes it.
        Resume_BGM();   // Game에서 중지된상태면 resume
        if (audio_bgm.clip != null && sname == audio_bgm.clip.name && audio_bgm.isPlaying)
            return;

		// A new track resets the whole pool, stopping effects and recreating audio_bgm, before the
		// clip loads.
		StopAll();
        StartCoroutine(Play_BGMCo(sname));
	}
    //--------------------------------------------------------
    private IEnumerator Play_BGMCo(string sname) {
        AudioClip clip = (AudioClip)Mng_Model.instance.Get_Object(sname, false);           /// prefab이름을 변경하지 말것...(bundle name과 동일)
        if (clip == null || clip.loadState == AudioDataLoadState.Failed)
            yield break;

        audio_bgm.clip = clip;
        audio_bgm.Play();
        audio_bgm.loop = true;
        audio_bgm.volume = vol_bgm;
        audio_bgm.spatialBlend = 0.0f; 
        // Renaming the clip to the requested name makes the name check in Play_BGM match on later
        // calls.
        audio_bgm.clip.name = sname;
    }
    //--------------------------------------------------------
    public void Stop_BGM() {		// game에서 손가락이 pause right시 호출됨
        // Muting rather than stopping keeps the track position, so Resume_BGM continues where it
        // was.
        audio_bgm.volume = 0.0f;
    }
    public void Resume_BGM() {
        if (audio_bgm == null)
            return;
        audio_bgm.volume = vol_bgm;
    }
}
