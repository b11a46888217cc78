/*
 * Runs the startup sequence once the intro scene loads. It sets screen, frame rate and loading
 * background, and waits for the asset-bundle patch when bundles are enabled. It then initialises
 * sound and either logs in over TCP with command-line arguments on PC or opens the Menu scene on
 * mobile. Sound setup must follow the patch because Mng_Sound.Init loads its source model through
 * Mng_Model.
 */
using UnityEngine;
using System.Collections;
using System;

public class Mng_Intro : MonoBehaviour {
	
	//-------------------------------------------------------
	public void Awake () {
	}
	
	//-------------------------------------------------------
	private IEnumerator Start () {
        // The patch runs as its own coroutine, so the intro keeps going and only polls Is_PatchEnd
        // later.
        if(Mng_UI.instance.test_isUseAB)
            StartCoroutine(Mng_AssetBundles.instance.Patch());

		yield return new WaitForSeconds(0.2f);
        
        Mng_Util.instance.save_screenH = Screen.height;
        Screen.SetResolution(800, 480, true);
        
        QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = Mng_UI.instance.ui_frameRate;

		// loading background
		var bg = GameObject.Find("Sprite_Background").transform;
        
        if(Mng_UI.instance.game_id == (int)Game_Type.Poker) {
            bg.GetComponent<UISprite>().spriteName = "poker_loading";
        }

       	yield return new WaitForSeconds(0.1f);
        transform.FindChild("Camera").gameObject.SetActive(true);
        
        // wait ab
        float delay = 0.0f;
        if(Mng_UI.instance.test_isUseAB) {
            while(!Mng_AssetBundles.instance.Is_PatchEnd()) {
                delay += 0.1f;
                yield return new WaitForSeconds(0.1f);
            }
        }
        // Keeps the intro on screen about 1.5 s counting patch polling: eight 0.1 s polls leave
        // delay 0.8, so 0.7 s more is waited; a patch over 1.5 s makes delay negative and the wait
        // is skipped.
        delay = 1.5f - delay;
        if(delay > 0.0f)
		    yield return new WaitForSeconds(delay);
        
        Mng_Sound.instance.Init();

		if (Mng_UI.instance.is_pc) {	// pc game
			// data recv param -> without exe file name..
			string[] split = Environment.CommandLine.Substring(Environment.CommandLine.IndexOf(".exe")).Split(' ');

			// The text from ".exe" on must split by spaces into exactly three parts, with split[1]
			// and split[2] passed to Login; otherwise a message is shown and the coroutine ends,
			// so neither login nor scene change happens.
			if (split.Length != 3) {
				Mng_UI.instance.Show_Msgbox("인자를 잘못받음.받은인자값 : " + Environment.CommandLine, 10000f, 1, 0);
				yield break;
			}

            if (Mng_UI.instance.game_idEnum == Game_Type.Stand) {
                StartCoroutine(Mng_TCP.instance.Login(Mng_TCP.instance.pc_serviceIPStand, Mng_TCP.instance.pc_servicePortStand, split[1], split[2], 0));
            } else {
                StartCoroutine(Mng_TCP.instance.Login(Mng_TCP.instance.pc_serviceIPBP, Mng_TCP.instance.pc_servicePortBP, split[1], split[2], 0));
            }
		} else {	// mobile game
			//  next scene
			StartCoroutine (Mng_UI.instance.On_NextScene ("Menu"));
		}
	}
}
