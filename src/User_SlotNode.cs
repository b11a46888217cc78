/*
 * Binds one seat's widgets from the scene hierarchy and switches their visibility for a card
 * table. Create must run first: it finds the "User_Slot" object for seat i, caches its child
 * sprites, labels and cards, moves some of them for seat 0 in Poker, and hides most of them. Clear
 * and Init dereference most of those cached references without checks, so they assume Create has
 * succeeded. Clear resets the visuals for one round, while Init also hides the whole slot and
 * shows the wait marker. Win, Jokbo_Chip, Turn and Die each drive one part of the slot's state.
 */
using UnityEngine;
using System.Collections;

public class User_SlotNode : MonoBehaviour {

	public const int Max_CardNum = 7;
	
	public Transform	user_slot;
	/// <summary>
	/// Create fills only the entries whose "Card"+j child exists, so the remaining entries stay
	/// null, which is why every card loop checks for null.
	/// </summary>
	public Card[]		card = new Card[Max_CardNum];
	public Card_Zzoigi	card_zzoigi;
	public UILabel		chip;
	public UILabel		jokbo_text;
	public UISprite		jokbo;
	public UISprite		turn;
	public UISprite		turn_time;
	public UISprite		turn_timeBackg;
	public UISprite		betting;
	public UISprite 	win;
	public UISprite[]	winEff = new UISprite[2];
	public UILabel		jokbo_chipLabel;
	public UISprite[]	jokbo_chipSpr = new UISprite[2];
	public UISprite		author;
	public UISprite		boss;
	public UISprite 	die;
	public UISprite		wait;
	public UISprite		exit;
	public USER_INFO_RES user_info;
	public UISprite[]	change_info = new UISprite[3];
	public UISprite		allin;
	public UISprite		timeout;
	public bool			is_live;
	public bool			is_play;
	public bool[]		is_betReserved = new bool[10];
	
	/// <summary>
	/// i is the seat index. Seat 0 gets extra handling: a Card_Zzoigi and, in Poker, shifted
	/// sprites. A scene without "User_Slot"+i makes Find return null, and reading .transform then
	/// throws.
	/// </summary>
	public void Create(int i)
	{
		user_slot = GameObject.Find("User_Slot" + i).transform;
		// Keeps x and y but forces local z to 0.
		user_slot.localPosition = new Vector3(user_slot.localPosition.x,user_slot.localPosition.y,0);		
		user_slot.gameObject.SetActive(false);
		
		chip = user_slot.FindChild("Label_Chip").GetComponent<UILabel>();
		// Label_Jokbo and the three Sprite_ChangeInfo children are optional and may stay null.
		// Clear and Init check these, but not the required children.
		if(user_slot.FindChild("Label_Jokbo") != null) jokbo_text = user_slot.FindChild("Label_Jokbo").GetComponent<UILabel>();
		if(user_slot.FindChild("Sprite_ChangeInfo0") != null) change_info[0] = user_slot.FindChild("Sprite_ChangeInfo0").GetComponent<UISprite>();
		if(user_slot.FindChild("Sprite_ChangeInfo1") != null) change_info[1] = user_slot.FindChild("Sprite_ChangeInfo1").GetComponent<UISprite>();
		if(user_slot.FindChild("Sprite_ChangeInfo2") != null) change_info[2] = user_slot.FindChild("Sprite_ChangeInfo2").GetComponent<UISprite>();
		jokbo = user_slot.FindChild("Sprite_Jokbo").GetComponent<UISprite>();
		turn = user_slot.FindChild("Sprite_Turn").GetComponent<UISprite>();
		// In Poker, every seat except 0 gets a turn sprite widened to 264.
		if(Mng_Game.instance.game_id == (int)Game_Type.Poker && i != 0) turn.width = 264;
		turn_time = user_slot.FindChild("Sprite_TurnTime").GetComponent<UISprite>();
		turn_timeBackg = user_slot.FindChild("Sprite_TurnTimeBackg").GetComponent<UISprite>();
		betting = user_slot.FindChild("Sprite_Betting").GetComponent<UISprite>();
		win = user_slot.FindChild("Sprite_Win").GetComponent<UISprite>();
		// Poker seat 0 places win at its local x plus 72, with the same y and z 0. die, allin and
		// timeout get the same 72 shift below.
		if(Mng_Game.instance.game_id == (int)Game_Type.Poker && i == 0) win.transform.position = Mng_Util.instance.Get_LPos2Pos(win.transform, new Vector3(win.transform.localPosition.x + 72f,win.transform.localPosition.y,0));
		win.gameObject.SetActive(false);
		winEff[0] = user_slot.FindChild("Sprite_WinEff0").GetComponent<UISprite>(); winEff[0].gameObject.SetActive(false);
		winEff[1] = user_slot.FindChild("Sprite_WinEff1").GetComponent<UISprite>(); winEff[1].gameObject.SetActive(false);
		author = user_slot.FindChild("Sprite_Author").GetComponent<UISprite>();author.gameObject.SetActive(false);
		boss = user_slot.FindChild("Sprite_Boss").GetComponent<UISprite>();		boss.gameObject.SetActive(false);
		die = user_slot.FindChild("Sprite_CardClose").GetComponent<UISprite>();
		if(Mng_Game.instance.game_id == (int)Game_Type.Poker && i == 0) die.transform.position = Mng_Util.instance.Get_LPos2Pos(die.transform, new Vector3(die.transform.localPosition.x + 72f,die.transform.localPosition.y,0));
		die.gameObject.SetActive(false);
		wait = user_slot.FindChild("Sprite_Wait").GetComponent<UISprite>();
		exit = user_slot.FindChild("Sprite_Exit").GetComponent<UISprite>();		exit.gameObject.SetActive(false);
		allin = user_slot.FindChild("Sprite_Allin").GetComponent<UISprite>();
		if(Mng_Game.instance.game_id == (int)Game_Type.Poker && i == 0) allin.transform.position = Mng_Util.instance.Get_LPos2Pos(allin.transform, new Vector3(allin.transform.localPosition.x + 72f,allin.transform.localPosition.y,0));
		allin.gameObject.SetActive(false);
		if(user_slot.FindChild("Sprite_Timeout") != null)
		{
			timeout = user_slot.FindChild("Sprite_Timeout").GetComponent<UISprite>();
			if(Mng_Game.instance.game_id == (int)Game_Type.Poker && i == 0) timeout.transform.position = Mng_Util.instance.Get_LPos2Pos(timeout.transform, new Vector3(timeout.transform.localPosition.x + 72f,timeout.transform.localPosition.y,0));
			timeout.gameObject.SetActive(false);
		}
		jokbo_chipSpr[0] = user_slot.FindChild("Sprite_JokboChip").GetComponent<UISprite>();
		jokbo_chipSpr[1] = user_slot.FindChild("Sprite_JokboChip2").GetComponent<UISprite>();
		jokbo_chipLabel = user_slot.FindChild("Label_JokboChip").GetComponent<UILabel>();

		for(int j = 0;j < Max_CardNum;j++)
		{
			if(user_slot.FindChild("Card" + j) != null)
			{
				card[j] = user_slot.FindChild("Card" + j).GetComponent<Card>();
				// Each card receives the world position of Div_StartPos, the seat index and its
				// own index. Div_StartPos is looked up again on each pass.
				card[j].Create(GameObject.Find("Div_StartPos").transform.position,i,j);
			}
		}

		// Only seat 0 gets a Card_Zzoigi, so card_zzoigi stays null on other seats.
		if(i == 0)
		{
			card_zzoigi = user_slot.FindChild("Card_Zzoigi").GetComponent<Card_Zzoigi>();
			card_zzoigi.Create_ZzoigiCard();
			if(Mng_Game.instance.game_id == (int)Game_Type.Poker) boss.transform.position = Mng_Util.instance.Get_LPos2Pos(boss.transform,new Vector3(-3.0f,-44.2f,0));
		}
	}

	/// <summary>
	/// Resets round visuals and calls Init on each existing card. Unlike Init, it leaves the slot,
	/// wait, exit, author and boss as they are.
	/// </summary>
	public void Clear()
	{
		if(jokbo != null) jokbo.gameObject.SetActive(false);
		if(change_info[0] != null) change_info[0].gameObject.SetActive(false);
		if(change_info[1] != null) change_info[1].gameObject.SetActive(false);
		if(change_info[2] != null) change_info[2].gameObject.SetActive(false);
		if(jokbo_text != null) jokbo_text.text = string.Empty;
		turn.gameObject.SetActive(false);
		turn_time.gameObject.SetActive(false);
		turn_timeBackg.gameObject.SetActive(false);
		betting.gameObject.SetActive(false);
		die.gameObject.SetActive(false);
		win.gameObject.SetActive(false);
		winEff[0].gameObject.SetActive(false);
		winEff[1].gameObject.SetActive(false);
		jokbo_chipSpr[0].gameObject.SetActive(false);
		jokbo_chipSpr[1].gameObject.SetActive(false);
		jokbo_chipLabel.gameObject.SetActive(false);
		allin.gameObject.SetActive(false);
		if(timeout != null) timeout.gameObject.SetActive(false);

		for(int i = 0;i < Max_CardNum;i++)
		{
			if(card[i] != null)
			{
				card[i].Init();
			}
		}
	}

	/// <summary>
	/// Returns the seat to its empty state by hiding the slot and every marker, showing wait, and
	/// resetting each existing card.
	/// </summary>
	public void Init()
	{
		user_slot.gameObject.SetActive(false);
		exit.gameObject.SetActive(false);
		wait.gameObject.SetActive(true);
		author.gameObject.SetActive(false);
		boss.gameObject.SetActive(false);
		die.gameObject.SetActive(false);
		jokbo.gameObject.SetActive(false);
		if(change_info[0] != null) change_info[0].gameObject.SetActive(false);
		if(change_info[1] != null) change_info[1].gameObject.SetActive(false);
		if(change_info[2] != null) change_info[2].gameObject.SetActive(false);
		if(jokbo_text != null) jokbo_text.text = string.Empty;
		turn.gameObject.SetActive(false);
		turn_time.gameObject.SetActive(false);
		turn_timeBackg.gameObject.SetActive(false);
		betting.gameObject.SetActive(false);
		die.gameObject.SetActive(false);
		win.gameObject.SetActive(false);
		winEff[0].gameObject.SetActive(false);
		winEff[1].gameObject.SetActive(false);
		jokbo_chipSpr[0].gameObject.SetActive(false);
		jokbo_chipSpr[1].gameObject.SetActive(false);
		jokbo_chipLabel.gameObject.SetActive(false);
		allin.gameObject.SetActive(false);
		if(timeout != null) timeout.gameObject.SetActive(false);

		for(int i = 0;i < Max_CardNum;i++)
		{
			if(card[i] != null)
			{
				card[i].Init();
			}
		}
	}
	
	/// <summary>
	/// A coroutine that animates the win sprite. Stand uses winEff cross-fades, and other games
	/// blink win itself.
	/// </summary>
	public IEnumerator Win()
	{
		if(Mng_Game.instance.game_id == (int)Game_Type.Stand)
		{
			win.gameObject.SetActive(true);
			yield return new WaitForSeconds(Mng_Game.instance.Wait_Sec(0.5f));
			winEff[0].gameObject.SetActive(true);winEff[1].gameObject.SetActive(true);
			bool dir = true;
			UISprite[] eff = new UISprite[2];
			// Each of the five passes resets eff[0] to 1 and eff[1] to 0, runs ten 0.1-second
			// steps, then pauses for 0.5 seconds.
			for(int i = 0;i < 5;i++)
			{
				if(dir) {eff[0] = winEff[0];eff[1] = winEff[1];}
				else {eff[0] = winEff[1];eff[1] = winEff[0];}
				eff[0].alpha = 1;eff[1].alpha = 0;
				for(int j = 0;j < 10;j++)
				{
					if(eff[0].alpha > 0) eff[0].alpha -= 0.1f;
					// eff[1] only starts rising at j = 2, so over ten steps eff[0] falls to about
					// 0 while eff[1] climbs through eight steps to about 0.8.
					if(j >= 2 && eff[1].alpha < 1) eff[1].alpha += 0.1f;
					yield return new WaitForSeconds(Mng_Game.instance.Wait_Sec(0.1f));
				}
				yield return new WaitForSeconds(Mng_Game.instance.Wait_Sec(0.5f));
			}
		}
		else
		{
			win.gameObject.SetActive(true);
			win.alpha = 1.0f;
			UISprite spr = win;
			float os = 0.1f;
			// os starts at 0.1 and flips sign before its first use, so pass 0 fades out. The
			// passes then alternate, and pass 9 fades in, leaving win visible after five blinks of
			// about ten 0.05-second steps each way.
			for(int i = 0;i < 10;i++)
			{
				os *= -1;
				if(os > 0)
				{
					spr.alpha = 0;
					while(true)
					{
						spr.alpha += os;
						// Once win is deactivated, for example by Clear or Init, every remaining
						// pass breaks on its first step without waiting, so the coroutine ends
						// almost at once.
						if(spr.alpha >= 1 || !spr.gameObject.activeSelf) break;
						yield return new WaitForSeconds(Mng_Game.instance.Wait_Sec(0.05f));
					}
				}
				else
				{
					spr.alpha = 1;
					while(true)
					{
						spr.alpha += os;
						if(spr.alpha <= 0 || !spr.gameObject.activeSelf) break;
						yield return new WaitForSeconds(Mng_Game.instance.Wait_Sec(0.05f));
					}
				}
			}
		}
	}

	/// <summary>
	/// Zero shows nothing. A positive amount picks "ddang_take", and a negative one picks
	/// "ddang_give" and is negated for the label: -500 shows the give sprite with 500 formatted by
	/// Mng_Util.Chip. jokbo_chipSpr[1] is shown but its sprite name is never changed.
	/// </summary>
	public void Jokbo_Chip(long chip)
	{
		if(chip == 0) return;

		jokbo_chipSpr[0].gameObject.SetActive(true);
		jokbo_chipSpr[1].gameObject.SetActive(true);
		jokbo_chipLabel.gameObject.SetActive(true);
		if(chip > 0) jokbo_chipSpr[0].spriteName = "ddang_take";
		else if(chip < 0) {jokbo_chipSpr[0].spriteName = "ddang_give";chip = -chip;}
		jokbo_chipLabel.text = Mng_Util.instance.Chip(chip);
	}

	/// <summary>
	/// The turn sprite, timer and timer background are always shown or hidden together.
	/// </summary>
	public void Turn(bool show)
	{
		turn.gameObject.SetActive(show);
		turn_time.gameObject.SetActive(show);
		turn_timeBackg.gameObject.SetActive(show);
	}

	public void Die()
	{
		// The die marker is shown only when there is no timeout sprite or it is hidden, so an
		// active timeout marker takes precedence.
		if(timeout == null || (timeout != null && !timeout.gameObject.activeSelf)) die.gameObject.SetActive(true);
		// Emptying the sprite name removes the betting image without deactivating its object.
		betting.spriteName = string.Empty;
		for(int i = 0;i < Max_CardNum;i++)
		{
			if(card[i] != null) card[i].Die();
		}
		// Stand plays both the die and open sounds here.
		if(Mng_Game.instance.game_id == (int)Game_Type.Stand)
		{
			Mng_Sound.instance.Play("Sound/Die");
			Mng_Sound.instance.Play("Sound/Open");
		}
	}
}

/// <summary>
/// A data holder for one turn timer: its timer sprite, turn sprite, a byte position and a byte time
/// type.
/// </summary>
public class Turn_TimeNode
{
	/// <summary>
	/// Five byte constants numbered 0 to 4, of the same type as time_type.
	/// </summary>
	public const byte Betting		= 0;
	public const byte Sel_Card		= 1;
	public const byte Cutting		= 2;
	public const byte Regame_Join	= 3;
	public const byte Sel_CardOpen	= 4;

	public UISprite	turn_timeSpr;
	public UISprite	turn;
	public byte		pos;
	public byte		time_type;
}
