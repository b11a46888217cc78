/*
 * A Unity component, kept alive across scenes, that bundles UI helpers. It checks Hangul, English
 * and digit input, turns chip amounts into Korean unit strings or comma-grouped numbers, swaps
 * NGUI sprites, hides objects by pushing them far along an axis, animates a count-up and samples
 * the frame rate. The instance getter finds an existing component or creates one, and Start also
 * claims the instance. The chip-string helpers call Chip_Unit, which reads the current scene and
 * game id from Mng_UI or Mng_Game.
 */
using System;
using UnityEngine;
using System.Collections;

public class Mng_Util : MonoBehaviour {

	[NonSerialized]
	public int save_screenH = 0;

	public static Mng_Util instance_value = null;

	float accum = 0f;
	int frames = 0;
	float fps_timeLeft;

	float fps = 0.0f;
	float fps_interval = 0.5f;

	Rect fps_rect;

	public static Mng_Util instance
	{
		get {

			// The UnityEngine.Object bool conversion treats a destroyed component as missing, so a
			// reference left over from an unloaded scene is looked up or recreated again.
			if(!instance_value)
			{
				instance_value = FindObjectOfType(typeof(Mng_Util)) as Mng_Util;

				if(!instance_value)
				{
					GameObject g = new GameObject();
					g.name = "Mng_Util";

					instance_value = g.AddComponent(typeof(Mng_Util)) as Mng_Util;
				}

				// Runs whether the component was found or newly created, so the returned object
				// always survives scene loads.
				DontDestroyOnLoad(instance_value.transform.gameObject);
			}
			
			return instance_value;
		}
		
		set {
			
			instance_value = value;
		}
	}

	/// <summary>
	/// Returns true when every character is an ASCII letter, a digit or a complete Hangul syllable.
	/// An empty string returns true because the loop never runs. For example, "가a1" passes and "a
	/// b" fails on the space.
	/// </summary>
	public bool Is_HangleEnglishNumber(string letter) {
		for (int i=0; i<letter.Length; i++) {
			string subString = letter[i].ToString();
			System.Text.RegularExpressions.Regex re 
				= new System.Text.RegularExpressions.Regex("[a-zA-Z]");
			bool IsEng = re.IsMatch(subString);
			
			re = new System.Text.RegularExpressions.Regex ("[0-9]");
			bool IsNum = re.IsMatch(subString);
			
			// Tested against a single character, ^[가-힣]*$ matches only a syllable in that block,
			// so a lone jamo such as ㄱ fails.
			re = new System.Text.RegularExpressions.Regex (@"^[가-힣]*$");
			bool IsKor = re.IsMatch(subString);
			
			if (!IsEng && !IsNum && !IsKor) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Same per-character syllable test as above without letters or digits, and it also returns
	/// true for an empty string.
	/// </summary>
	public bool Is_Hangle (string letter){
		for(int i=0; i<letter.Length; i++)
		{
			string subString = letter[i].ToString();
			System.Text.RegularExpressions.Regex re 
			= new System.Text.RegularExpressions.Regex (@"^[가-힣]*$");
			
			bool IsKor = re.IsMatch(subString);
			
			if(!IsKor)
			{
				return false;
			}
		}
		return true;
	}
	
	public string Get_Grade(long total)
	{
		// Thresholds are tested from the highest down and the first match wins. For example, 15000
		// gives 고수 and 14999 gives 중수, and anything below 1000, including negatives, gives 초보.
		if(total >= 140000) return "신";
		else if(total >= 90000) return "초인";
		else if(total >= 50000) return "영웅";
		else if(total >= 30000) return "기사";
		else if(total >= 15000) return "고수";
		else if(total >= 5000)  return "중수";
		else if(total >= 1000)  return "하수";
		else return "초보";
	}
	
	public void Atlas_SpriteGameID( Transform t, string spriteName ){
		if(Mng_Game.instance.game_id == (int)Game_Type.Poker) Atlas_Sprite(t, spriteName, Mng_Model.instance.atlas_poker[0] );
		else if(Mng_Game.instance.game_id == (int)Game_Type.Baduk) Atlas_Sprite(t, spriteName, Mng_Model.instance.atlas_baduk[0]);
	}
	/// <summary>
	/// Moves t to lpos only to read the resulting world position, then puts it back, so the caller
	/// gets the converted point and t is unchanged.
	/// </summary>
	public Vector3 Get_LPos2Pos(Transform t, Vector3 lpos){
		Vector3 prePos =  t.position;
		t.localPosition = lpos;
		Vector3 modPos = t.position;
		t.position = prePos; 
		return modPos;
	}
	public void Atlas_SpritePoker( Transform t, string spriteName, UIAtlas atlas ){
		// Gates on Mng_UI.game_id, while Atlas_SpriteGameID reads Mng_Game.game_id instead.
		if(Mng_UI.instance.game_id != (int)Game_Type.Poker) return;
		Atlas_Sprite(t, spriteName, atlas);
	}
	public void Atlas_Sprite( Transform t, string spriteName, UIAtlas atlas ){
		UISprite uiSprite = t.GetComponent<UISprite>();
		uiSprite.atlas = atlas;
		uiSprite.spriteName = spriteName;
	}
	
	public IEnumerator Chip_Co(long tableChip, UILabel labelChip){
		// Start at 10^12 and step down to the largest power of ten that is not above tableChip. If
		// tableChip is below 10, it is written as it is.
		long unit = (long)Math.Pow(10f, 12f);
		long chip = tableChip;
		do
		{
			if(chip >= unit) break;
			unit/=10;
			if(unit <10) { labelChip.text = Chip_Comma(tableChip); yield break; }
		}while(true);
		
		long value = 0;
		do
		{
			
			for(int i=0; i<13; i++)
			{
				value = tableChip - tableChip%unit;
				long random = (long)UnityEngine.Random.Range(0f, unit);
				labelChip.text = Chip_Comma(value + random);
				
				yield return new WaitForSeconds(0.05f);
			}
			unit /= 10;
			chip = tableChip - value;
			if(unit < 10)
			{
				labelChip.text = Chip_Comma(tableChip);
				yield break;
			}
		}while(true);	
	}
	
	public void Hide ( Transform t ){
		// The 1000 guard keeps repeated calls from stacking the 10000 offset, so the visible x
		// must stay below 1000 for Hide and Show to pair up.
		if(t.localPosition.x < 1000) t.localPosition = new Vector3 (t.localPosition.x+10000f, t.localPosition.y, t.localPosition.z);
	}
	
	public void Show (Transform t){
		if(t.localPosition.x > 1000) t.localPosition = new Vector3 (t.localPosition.x-10000f, t.localPosition.y, t.localPosition.z);	
	}
	
	public void HideZ ( Transform t ){
		// Same pairing as Hide and Show, applied to z.
		if(t.localPosition.z < 1000) t.localPosition = new Vector3 (t.localPosition.x, t.localPosition.y, t.localPosition.z+10000f);
	}
	
	public void ShowZ (Transform t){
		if(t.localPosition.z > 1000) t.localPosition = new Vector3 (t.localPosition.x, t.localPosition.y, t.localPosition.z-10000f);	
	}
	
	public void Show_Avatar (UISprite spr, byte sex){
		// Any value other than 1 selects avatar_w.
		if(sex == 1) spr.spriteName = "avatar_m";
		else spr.spriteName = "avatar_w";
	}

	public string Chip_Unit () {
		// In the Game scene the id comes from Mng_Game, elsewhere from Mng_UI. Stand gets 냥 and
		// every other game gets 칩.
		if (Mng_UI.instance.cur_sceneName == "Game") {
			if (Mng_Game.instance.game_id == (int)Game_Type.Stand) {
				return "냥";
			}
			return "칩";
		}else{
			if (Mng_UI.instance.game_id == (int)Game_Type.Stand) {
				return "냥";
			}
			return "칩";
		}
	}
	
	public string Chip (long chip){
		// Splits the amount into 억 (10^8), 만 (10^4) and a remainder, skipping zero parts. For
		// example, 123456789 gives 1억2345만6789 plus the unit, and 100000000 gives 1억 plus the
		// unit.
		if(chip<= 0) return "0"+ Chip_Unit();
		long eok = chip / 100000000;
		long man = (chip - eok*100000000) / 10000;
		long rest = chip % 10000;
		string res = string.Empty;
		if(eok>0) res = eok + "억";
		if(man>0) res = res + man + "만";
		if(rest>0) res = res + rest + Chip_Unit();
		else res += Chip_Unit();
		return res;
	}

	/// <summary>
	/// Keeps only the largest nonzero part, so 123456789 gives "1억" and 50000 gives "5만". The unit
	/// suffix appears only below 10000.
	/// </summary>
	public string Chip_OneUnit (long chip){
		if(chip<= 0) return "0"+ Chip_Unit();
		long eok = chip / 100000000;
		long man = (chip - eok*100000000) / 10000;
		long rest = chip % 10000;
		string res = string.Empty;
		if(eok>0) {
			res = eok + "억";
			return res;
		}
		if(man>0) {
			res = res + man + "만";
			return res;
		}
		if(rest>0) {
			res = res + rest + Chip_Unit();
			return res;
		}else{
			res += Chip_Unit();
			return res;
		}
	}

	public string Chip_ChunMan (long chip, bool chipUnit = false) {
		if(chip<= 0) {
			if(chipUnit) return "0"+ Chip_Unit();
			else return "0";
		}
		long eok = chip / 100000000;
		long man = (chip - eok*100000000) / 10000;
		long rest = chip % 10000;
		string res = string.Empty;
		if(eok>0) res = eok + "억";
		if(man>0) {
			// Thousands of 만 are split off as 천. A man value of 2345 gives "2천345만", and 3000
			// gives "3천만". Without chipUnit the remainder is appended bare, and zero or negative
			// amounts give "0".
			if(man>=1000){
				res = res + man/1000 + "천";
				if(man%1000>0) res = res + man%1000 + "만";
				else res = res + "만";
			}else{
				res = res + man + "만";
			}
		}
		if(chipUnit) {
			if(rest>0) res = res + rest + Chip_Unit();
			else res += Chip_Unit();
		}
		else if(!chipUnit && rest>0) res += rest;
		return res;
	}
	
	public string Chip_Comma (long chip){
		string res = string.Empty;
		string res2 = string.Empty;
		
		string s_chip = chip.ToString();
		
		int cnt = 0;
		// Builds the digits in reverse with a comma before every third one, then reverses the
		// result. For example, 1234567 becomes "765,432,1" and then "1,234,567".
		for (int i=s_chip.Length-1; i>=0; i--){
			if(cnt % 3 == 0 && cnt != 0) res+= ",";
			res += s_chip[i];
			cnt++;
		}
		
		for( int i = res.Length-1; i>=0; i-- ){
			res2 += res[i];
		}            
		return res2;
	}
	
	public bool Word_Filter(string word){
		string filterWord = "운영자,관리자,개발자,라라운영자,라라관리자,아이템,아이탬,item,아이템골드,itemgold,라라게임,라라바둑이,라라포커,라라섯다,라라맞고";
		string[] fWord = filterWord.Split(',');
		for(int i=0; i<fWord.Length;i++){
			// Uses a plain substring test, so a listed word anywhere inside the input rejects it.
			// An empty input passes.
			if(word.Contains(fWord[i])) return false;
		}
		return true;
	}

	void Start(){
		// Overwrites any instance stored earlier with this component and starts the first 0.5 s
		// FPS window.
		instance_value = this;
		this.fps_timeLeft = this.fps_interval;
		DontDestroyOnLoad(gameObject);
	}
	
	void Update(){
		fps_timeLeft -= Time.deltaTime;
		// Adds each frame's rate; at window end, fps is the mean. For example, 30 frames of 1/60 s
		// at timeScale 1 sum to 1800, giving 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		if (fps_timeLeft<=0.0) {
			fps = accum / frames;
			this.fps_timeLeft = this.fps_interval;
			this.accum = 0.0f;
			this.frames = 0;
		}
	}

	void OnGUI(){
		// Draws the Mng_Android device identifiers in a box only while test_isServiceVersion is
		// false.
		if(!Mng_UI.instance.test_isServiceVersion){
			GUI.Box(new Rect (10,10,1000,23), Mng_Android.instance.android_id +" "+ Mng_Android.instance.mac_adress +" "+ Mng_Android.instance.serial_number);
		}
	}
}
