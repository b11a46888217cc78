/*
 * Handles the NGUI button, toggle and input callbacks for the menu, registration, account lookup,
 * login, channel, lobby, room, in-game and store-box screens, all on one singleton MonoBehaviour.
 * Handlers receive the clicked control as t and usually branch on its name. They read sibling
 * widgets through t.parent, then send a request packet through Mng_TCP, start a scene or login
 * coroutine, open a web page, or build the next popup with Mng_Model and bind its controls back to
 * a handler here by method-name string with EventDelegate and MakeParameter. Many branches switch
 * on Mng_UI.instance.game_id to choose Stand, Baduk or Poker texts, table rows and pages. State
 * kept between calls is small: the channel button lock, the two duplicate-check flags of the
 * Google form, the selected room-list row, and the open user menus that Update clears on mouse
 * release.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class Mng_Event : MonoBehaviour 
{
	/// <summary>
	/// Set by On_ButtonClick_Channel right after a channel button starts a login, and cleared by
	/// Enable_ChannelBtn one second later; while it is true, channel buttons return at once so one
	/// tap cannot start a second login. NonSerialized keeps it out of inspector and scene data, so
	/// each new component starts with false.
	/// </summary>
	[NonSerialized]
	public bool channel_btnLock = false;

	/// <summary>
	/// Backing field for instance. It is public, so other code may also assign it directly, and the
	/// getter only searches again when it reads as null or destroyed.
	/// </summary>
	public static Mng_Event instance_value;

	/// <summary>
	/// Reset to false every time the Google registration form opens; On_ButtonClick_RegGoogleForm
	/// refuses Btn_Reg with a message while it is false. No method in this class sets it to true.
	/// </summary>
	public bool reg_googleFormCheckID = false;
	/// <summary>
	/// Same rule as reg_googleFormCheckID, for the duplicate-nickname check: reset when the form
	/// opens, and Btn_Reg stops with a message while it is false.
	/// </summary>
	public bool reg_googleFormCheckNickname = false;

	/// <summary>
	/// Every user-menu popup opened from an avatar click, stored as Transforms in an untyped
	/// ArrayList; Remove_AllUserMenu destroys them and drops them from the list, except the one
	/// held in click_userMenu.
	/// </summary>
	ArrayList user_menu = new ArrayList();
	/// <summary>
	/// The user menu that the next Remove_AllUserMenu pass must spare. It is set when a menu opens
	/// or one of its buttons is clicked, and set back to null at the end of every pass, so a spared
	/// menu goes on the pass after.
	/// </summary>
	Transform click_userMenu;

	/// <summary>
	/// The room-list row whose Sprite_Sel marker is currently shown; On_ButtonClick_RoomList hides
	/// that marker before it selects another row.
	/// </summary>
	public Transform prev_roomList = null;

	/// <summary>
	/// Lazy singleton accessor. Unity's bool conversion of an Object is false both for null and for
	/// a destroyed object, so once the cached component is destroyed, the next read searches the
	/// scene with FindObjectOfType and, if none is found, creates a GameObject named Mng_Event with
	/// a new component. Bindings made through instance rather than this target whichever object
	/// this returns.
	/// </summary>
	public static Mng_Event instance
	{
		get
		{
			if (!instance_value)
			{
				instance_value = FindObjectOfType(typeof(Mng_Event)) as Mng_Event;
				if (!instance_value)
				{
					var obj = new GameObject();
					
					obj.name = "Mng_Event";
					instance_value = obj.AddComponent(typeof(Mng_Event)) as Mng_Event;
				}
			}		
			
			return instance_value;
		}
		set 
		{
			instance_value = value;
		}
	}

	/// <summary>
	/// Empty body; a call has no effect.
	/// </summary>
	public void Reg_Event()
	{
	}

	// The button sound of the Stand game.
	void Play_SoundStand(string snd)
	{
		// Only the Stand game plays the click sound through this helper. In Baduk and Poker, every
		// handler that routes its sound through here stays silent, while handlers that call
		// Mng_Sound directly still play it.
		if (Mng_UI.instance.game_id == gid.Stand)
			Mng_Sound.instance.Play(snd);
	}

	/// <summary>
	/// Answers the rejoin prompt. is_join is 1 only when the clicked button is Btn_Comfirm and 0
	/// for any other button, so closing the prompt any other way declines. The packet is sent
	/// before the prompt, the button's parent, is destroyed.
	/// </summary>
	public void On_ButtonClick_RegameJoin(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		REGAME_JOIN_RES packet = new REGAME_JOIN_RES();

		packet.is_join = 0;
		if (t.name == "Btn_Comfirm")
		{
			packet.is_join = 1;
		}
		Mng_TCP.instance.Send(packet);


		Destroy(t.parent.gameObject);
	}

	/// <summary>
	/// Dispatches the start menu by button name. Btn_Login loads the Login scene, Btn_X quits,
	/// Btn_Reg opens the registration popup and Btn_Help opens the help page of the current game.
	/// Any other name only plays the Stand click sound.
	/// </summary>
	public void On_ButtonClick_Menu(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		if (t.name == "Btn_Login")
		{
			StartCoroutine(Mng_UI.instance.On_NextScene("Login"));
		}
		else if (t.name == "Btn_X")
		{
			Application.Quit();
		}
		else if (t.name == "Btn_Reg")
		{
			// The popup is named Reg_Main because On_ButtonClick_RegAgree later finds it by that
			// exact name to reread the ID and password typed here, while this popup is still open
			// under the agreement.
			Transform inst = Mng_Model.instance.Get_Model("UI/Reg_Main", Mng_UI.instance.ui_root);
			inst.name = "Reg_Main";
			
			// In Poker the first game checkbox gets a fixed replacement label; in Stand and Baduk
			// the prefab's own text stays.
			if (Mng_UI.instance.game_id == gid.Poker)
			{
				inst.FindChild("Check_BoxGame0").FindChild("Label").GetComponent<UILabel>().text = "바둑이";
			}
			
			// One delegate serves all five controls: its first parameter is set to each control
			// just before that control's Add, and On_ButtonClick_RegMain branches on that
			// Transform's name. The two toggles' onChange reach the handler too, but their names
			// match none of its branches, so a toggle change does nothing there.
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_RegMain");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_RegGoogle"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_RegGoogle").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_RegNormal"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_RegNormal").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Check_BoxRegType0"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Check_BoxRegType0").GetComponent<UIToggle>().onChange, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Check_BoxRegType1"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Check_BoxRegType1").GetComponent<UIToggle>().onChange, evt_0);
			
			
			// The server connection opens as soon as the popup appears, before any registration
			// packet is built. The three Android calls invoke the native methods named for the MAC
			// address, Android ID and serial number; the registration handlers later copy
			// android_id, mac_adress and serial_number from Mng_Android into their packets.
			Mng_TCP.instance.Connect(Mng_TCP.instance.server_ip, Mng_TCP.instance.server_port);
			
			Mng_Android.instance.Call_Android("Android_GetMacAdress", "aaaaa");
			Mng_Android.instance.Call_Android("Android_GetAndroidID", "aaaaa");
			Mng_Android.instance.Call_Android("Android_GetSerialNumber", "aaaaa");

		}
		else if (t.name == "Btn_Help")
		{
			// Stand and Baduk each have their own help page; every other game_id, Poker included,
			// falls through to the last page.
			if (Mng_UI.instance.game_id == gid.Stand)
			{
				Application.OpenURL("http://ww2.raragame.com/game_help/smart_sutda_help.asp");
			}
			else if (Mng_UI.instance.game_id == gid.Baduk)
			{
				Application.OpenURL("http://ww2.raragame.com/game_help/smart_baduki_help.asp");
			}
			else
			{
				Application.OpenURL("http://ww2.raragame.com/game_help/smart_poker_help.asp");
			}
		}
	}

	/// <summary>
	/// Handles the Reg_Main popup. Btn_X closes it; Btn_RegGoogle and Btn_RegNormal each open an
	/// agreement popup named Reg_Agree, bound to On_ButtonClick_RegAgree, while Reg_Main stays open
	/// underneath. A toggle change arrives here too and matches no branch.
	/// </summary>
	public void On_ButtonClick_RegMain(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Btn_X")
		{
			Play_SoundStand("Sound/BTN");
			
			Destroy(t.parent.gameObject);
		}

		else if (t.name == "Btn_RegGoogle")
		{
			Play_SoundStand("Sound/BTN");
			
			Transform inst = Mng_Model.instance.Get_Model("UI/Reg_AgreeGoogle", Mng_UI.instance.ui_root);
			inst.name = "Reg_Agree";


			// The Google agreement shows the Google account cached in Mng_Android.account_google,
			// the same value the later REG_REQ packets carry in account_google.
			inst.FindChild("Label_EMail").GetComponent<UILabel>().text = Mng_Android.instance.account_google;


			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_RegAgree");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_ComfirmGoogle"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_ComfirmGoogle").GetComponent<UIButton>().onClick, evt_0);

			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
		}
		else if (t.name == "Btn_RegNormal")
		{
			Play_SoundStand("Sound/BTN");
			
			UIInput input_id = t.parent.FindChild("Input_ID").GetComponent<UIInput>();
			UIInput input_pw = t.parent.FindChild("Input_Password").GetComponent<UIInput>();
			
			// Both fields must hold at least one character before the agreement opens; otherwise a
			// two-second message appears and nothing else changes. The values are not kept here,
			// since On_ButtonClick_RegAgree rereads them from Reg_Main on confirm.
			if (input_id.value.Length < 1 || input_pw.value.Length < 1)
			{
				Mng_UI.instance.Show_Msgbox("아이디와 비밀번호를 입력 해 주십시오", 2.0f);
				return;	
			}

			
			
			Transform inst = Mng_Model.instance.Get_Model("UI/Reg_AgreeNormal", Mng_UI.instance.ui_root);
			inst.name = "Reg_Agree";
			
			inst.FindChild("Label_EMail").GetComponent<UILabel>().text = Mng_Android.instance.account_google;

			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_RegAgree");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_ComfirmNormal"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_ComfirmNormal").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
		}


	}

	/// <summary>
	/// Handles the agreement popup. On a confirm button the agreement toggles are tested first.
	/// Google confirm then opens the full Google form and closes the agreement; normal confirm
	/// sends a REG_REQ at once and returns, leaving the agreement open while the server answers.
	/// Btn_X and any other name fall to the Destroy at the end.
	/// </summary>
	public void On_ButtonClick_RegAgree(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Btn_ComfirmNormal" || t.name == "Btn_ComfirmGoogle")
		{
			bool is_check = true;
			// Check_BoxArgee0 is found by global name and GetComponent is called on the result
			// directly, so it must exist while this popup is open. Check_BoxArgee1 is optional and
			// only counts when present. Either toggle found unticked makes is_check false.
			UIToggle checkBox = GameObject.Find("Check_BoxArgee0").GetComponent<UIToggle>();
			if (checkBox != null)
			{
				if(!checkBox.value)
					is_check = false;
			}
			
			GameObject checkBox_1 = GameObject.Find("Check_BoxArgee1");
			if(checkBox_1 != null)
			{
				checkBox = GameObject.Find("Check_BoxArgee1").GetComponent<UIToggle>();
				if (checkBox != null)
				{
					if(!checkBox.value)
						is_check = false;
				}
			}
			
			// With is_check false, the message shows and control falls through to the Destroy at
			// the end, so the agreement popup closes and the user starts again from Reg_Main.
			if(!is_check)
			{
				Mng_UI.instance.Show_Msgbox("약관에 동의 하지 않으셨습니다", 2.0f);
			}
			else if (t.name == "Btn_ComfirmGoogle")
			{
				Transform inst = Mng_Model.instance.Get_Model("UI/Reg_GoogleForm", Mng_UI.instance.ui_root);
				inst.name = "Reg_GoogleForm";
				
				// The e-mail input is prefilled with the cached Google account;
				// On_ButtonClick_RegGoogleForm reads it back from Input_5, so whatever the user
				// edits there is what gets sent.
				inst.FindChild("Scroll_ViewForm").FindChild("Input_5").GetComponent<UIInput>().value = Mng_Android.instance.account_google;

				// All five form buttons sit under Scroll_ViewForm, which is why
				// On_ButtonClick_RegGoogleForm reads the inputs through t.parent and closes the
				// form through t.parent.parent.
				EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_RegGoogleForm");
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Scroll_ViewForm").FindChild("Btn_X"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Scroll_ViewForm").FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Scroll_ViewForm").FindChild("Btn_DuplCheckAccount"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Scroll_ViewForm").FindChild("Btn_DuplCheckAccount").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Scroll_ViewForm").FindChild("Btn_DuplCheckNickname"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Scroll_ViewForm").FindChild("Btn_DuplCheckNickname").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Scroll_ViewForm").FindChild("Btn_DuplCheckRecommandAccount"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Scroll_ViewForm").FindChild("Btn_DuplCheckRecommandAccount").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Scroll_ViewForm").FindChild("Btn_Reg"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Scroll_ViewForm").FindChild("Btn_Reg").GetComponent<UIButton>().onClick, evt_0);


				// This test uses game_idEnum, the build's game type, not the selected game_id, so
				// the form label follows the build whatever game is selected.
				if (Mng_UI.instance.game_idEnum == Game_Type.Baduk)
				{
					inst.FindChild("Scroll_ViewForm").FindChild("Label_GameName").GetComponent<UILabel>().text = "라라포커, 라라섯다";
				}
				
				
				
				// Both duplicate-check flags restart at false for every new form, so a check
				// passed on an earlier form does not carry over to this one.
				reg_googleFormCheckID = false;
				reg_googleFormCheckNickname = false;
			}
			else if (t.name == "Btn_ComfirmNormal")
			{
				// The ID and password come from the Reg_Main popup, still open and found by name,
				// exactly as typed before the agreement step.
				Transform form_t = GameObject.Find("Reg_Main").transform;
				UIInput input_id = form_t.FindChild("Input_ID").GetComponent<UIInput>();
				UIInput input_pw = form_t.FindChild("Input_Password").GetComponent<UIInput>();
				
				REG_REQ packet = new REG_REQ();

				packet.game_id = Mng_UI.instance.game_id;
				packet.account = input_id.value;
				packet.password = input_pw.value;
				packet.account_google = Mng_Android.instance.account_google;

				// The chosen game comes from the active toggle of NGUI toggle group 3, and the
				// number sent in game_idBy for the same checkbox depends on the current game.
				// Check_BoxGame1 sends 1 in Stand but 3 in Baduk and Poker; Check_BoxGame0 sends 1
				// in Baduk but 0 in Poker and Stand. If no name matches, game_idBy keeps whatever
				// value the new packet holds.
				UIToggle tg = UIToggle.GetActiveToggle(3);
				
				if (Mng_UI.instance.game_id == gid.Baduk)
				{
					if (tg.name == "Check_BoxGame0")
					{
						packet.game_idBy = 1;
					}
					else if (tg.name == "Check_BoxGame1")
					{
						packet.game_idBy = 3;								
					}
					else if (tg.name == "Check_BoxGame2")
					{
						packet.game_idBy = 2;								
					}
				}
				else if (Mng_UI.instance.game_id == gid.Poker)
				{
					if (tg.name == "Check_BoxGame0")
					{
						packet.game_idBy = 0;
					}
					else if (tg.name == "Check_BoxGame1")
					{
						packet.game_idBy = 3;								
					}
					else if (tg.name == "Check_BoxGame2")
					{
						packet.game_idBy = 2;								
					}
				}
				else if (Mng_UI.instance.game_id == gid.Stand)
				{
					if (tg.name == "Check_BoxGame0")
					{
						packet.game_idBy = 0;
					}
					else if (tg.name == "Check_BoxGame1")
					{
						packet.game_idBy = 1;				
					}
					else if (tg.name == "Check_BoxGame2")
					{
						packet.game_idBy = 2;								
					}
				}
				
				packet.android_id = Mng_Android.instance.android_id;
				packet.mac_adress = Mng_Android.instance.mac_adress;
				packet.serial_number = Mng_Android.instance.serial_number;

				// The return skips the Destroy below, so the agreement popup stays open while the
				// normal registration request is answered.
				Mng_TCP.instance.Send(packet); 
				return;
			}
		}

		Destroy(t.parent.gameObject);
	}

	/// <summary>
	/// Handles every button of the Google registration form. The eight inputs and the sex toggle
	/// are read into one REG_REQ before branching, so each duplicate-check button sends the whole
	/// form with only type set to that check. Btn_Reg tests the fields in order, stops at the first
	/// failure with a two-second message, and otherwise sends the packet as Reg_GoogleReq.
	/// </summary>
	public void On_ButtonClick_RegGoogleForm(Transform t, Transform t2, Transform t3)
	{
		REG_REQ packet = new REG_REQ();

		packet.game_id = Mng_UI.instance.game_id;
		packet.real_name = t.parent.FindChild("Input_0").GetComponent<UIInput>().value;
		packet.account = t.parent.FindChild("Input_1").GetComponent<UIInput>().value;
		packet.password = t.parent.FindChild("Input_2").GetComponent<UIInput>().value;
		packet.nickname = t.parent.FindChild("Input_3").GetComponent<UIInput>().value;
		packet.birthday = t.parent.FindChild("Input_4").GetComponent<UIInput>().value;
		packet.account_google = t.parent.FindChild("Input_5").GetComponent<UIInput>().value;
		packet.account_recommand = t.parent.FindChild("Input_6").GetComponent<UIInput>().value;
		// Check_Box0 is looked up by global name; ticked gives M and unticked gives F, so the
		// packet never leaves sex unset.
		UIToggle checkBox = GameObject.Find("Check_Box0").GetComponent<UIToggle>();
		if (checkBox.value == true)
		{
			packet.sex = "M";
		}
		else
		{
			packet.sex = "F";
		}
		
		// Input_7 is the password confirmation: Btn_Reg compares it with the password, and it is
		// never put into the packet.
		string password2 = t.parent.FindChild("Input_7").GetComponent<UIInput>().value;
		
		if (t.name == "Btn_X")
		{
			// The buttons are children of Scroll_ViewForm, so the form root to destroy is two
			// levels up from the button.
			Destroy(t.parent.parent.gameObject);
		}
		else if (t.name == "Btn_DuplCheckAccount")
		{
			packet.type = REG_REQ.Duple_CheckAcount;
			Mng_TCP.instance.Send(packet);
		}
		else if (t.name == "Btn_DuplCheckNickname")
		{
			packet.type = REG_REQ.Duple_CheckNickname;
			Mng_TCP.instance.Send(packet);
		}
		else if (t.name == "Btn_DuplCheckRecommandAccount")
		{
			packet.type = REG_REQ.Duple_CheckRecommand;
			Mng_TCP.instance.Send(packet);
		}
		else if (t.name == "Btn_Reg")
		{
			// Name rules, in order: not empty, only Hangul as judged by Mng_Util.Is_Hangle, and no
			// space. The first rule that fails shows its message and ends the handler.
			if (packet.real_name.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("이름을 입력 해 주십시오", 2.0f);
				
				return;
			}
			if (!Mng_Util.instance.Is_Hangle(packet.real_name))
			{
				Mng_UI.instance.Show_Msgbox("이름을 한글로 입력 해 주십시오", 2.0f);
				
				return;
			}
			if (packet.real_name.Contains(" "))
			{
				Mng_UI.instance.Show_Msgbox("이름에는 공백이 포함 될 수 없습니다", 2.0f);
				
				return;
			}

			if(packet.account.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("아이디를 입력 해 주십시오", 2.0f);
				
				return;
			}
			if (packet.account.Contains(" "))
			{
				Mng_UI.instance.Show_Msgbox("아이디에는 공백이 포함 될 수 없습니다", 2.0f);
				
				return;
			}

			// The ID must be 4 to 12 characters inclusive: 3 or 13 characters fail, 4 and 12 pass.
			// The duplicate-ID flag is tested only after the format rules, so a malformed ID
			// reports its format problem first.
			if(packet.account.Length < 4 || packet.account.Length > 12)
			{
				Mng_UI.instance.Show_Msgbox("아이디는 4자이상 12자이하여야 합니다", 2.0f);
				
				return;
			}


			if (!reg_googleFormCheckID)
			{
				Mng_UI.instance.Show_Msgbox("아이디 중복검색을 하세요", 2.0f);
				
				return;
			}

			if(packet.password.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("비밀번호를 입력 해 주십시오", 2.0f);
				
				return;
			}
			if (packet.password.Contains(" "))
			{
				Mng_UI.instance.Show_Msgbox("비밀번호에는 공백이 포함 될 수 없습니다", 2.0f);
				
				return;
			}

			// The password must be 6 to 20 characters inclusive, tested before the confirmation
			// match, so a short password is reported as short even when the two fields also
			// differ.
			if(packet.password.Length < 6 || packet.password.Length > 20)
			{
				Mng_UI.instance.Show_Msgbox("비밀번호는 6자이상 20자이하여야 합니다", 2.0f);
				
				return;
			}

			if (password2 != packet.password)
			{
				Mng_UI.instance.Show_Msgbox("비밀번호와 비번확인이 일치하지 않습니다", 2.0f);
				
				return;
			}

			if(packet.nickname.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("닉네임을 입력 해 주십시오", 2.0f);
				
				return;
			}
			if (packet.nickname.Contains(" "))
			{
				Mng_UI.instance.Show_Msgbox("닉네임에는 공백이 포함 될 수 없습니다", 2.0f);
				
				return;
			}
			if (!Mng_Util.instance.Is_HangleEnglishNumber(packet.nickname))
			{
				Mng_UI.instance.Show_Msgbox("닉네임은 한글,영문,숫자만 가능 합니다", 2.0f);
				
				return;
			}
			// GetStringLengthWithHangul weighs each non-ASCII character as 2 and each ASCII one as
			// 1, so five Hangul syllables (10) pass and six (12) fail, while ten Latin letters
			// pass and eleven fail. The word filter and the duplicate-nickname flag are tested
			// only after this.
			if (GetStringLengthWithHangul(packet.nickname)  > 10)
			{
				Mng_UI.instance.Show_Msgbox("닉네임은 한글5자, 영문10자이하여야 합니다", 2.0f);
				
				return;
			}
			if (!Mng_Util.instance.Word_Filter(packet.nickname))
			{
				Mng_UI.instance.Show_Msgbox("닉네임에 사용 할 수 없는 단어 입니다", 2.0f);
				
				return;
			}

			if (!reg_googleFormCheckNickname)
			{
				Mng_UI.instance.Show_Msgbox("닉네임 중복검색을 하세요", 2.0f);
				
				return;
			}

			if(packet.birthday.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("생년월일을 입력 해 주십시오", 2.0f);
				
				return;
			}
			if (packet.birthday.Contains(" "))
			{
				Mng_UI.instance.Show_Msgbox("생년월일에는 공백이 포함 될 수 없습니다", 2.0f);
				
				return;
			}
			else
			{
				// The birthday needs at least eight characters, read as YYYYMMDD; anything after
				// the eighth is ignored. For 19850715 the parts are year 1985, month 7 and day 15,
				// which pass. A non-digit in the first eight characters makes int.Parse throw
				// instead of showing a message.
				if (packet.birthday.Length < 8)
				{
					Mng_UI.instance.Show_Msgbox("생년월일을 정확히 입력 해 주십시오", 2.0f);
					
					return;
				}

				int year = int.Parse(packet.birthday.Substring(0, 4));
				int month = int.Parse(packet.birthday.Substring(4, 2));
				int day = int.Parse(packet.birthday.Substring(6, 2));
				
				// Years 1915 through 1999 pass and 2000 or later fail; month must be 1 to 12 and
				// day 1 to 31.
				if (year < 1915 || year >= 2000 || month < 1 || month > 12 || day < 1 || day > 31)
				{
					Mng_UI.instance.Show_Msgbox("생년월일을 정확히 입력 해 주십시오", 2.0f);
					
					return;
				}
			}

			if(packet.account_google.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("이메일을 입력 해 주십시오", 2.0f);
				
				return;
			}
			if (packet.account_google.Contains(" "))
			{
				Mng_UI.instance.Show_Msgbox("이메일에는 공백이 포함 될 수 없습니다", 2.0f);
				
				return;
			}
			// Unlike the e-mail, the recommender field may be empty; only a space in it is
			// refused.
			if (packet.account_recommand.Contains(" "))
			{
				Mng_UI.instance.Show_Msgbox("추천인에는 공백이 포함 될 수 없습니다", 2.0f);
				
				return;
			}

			// Only the final registration request carries the device identifiers; the
			// duplicate-check requests above go out without them.
			packet.type = REG_REQ.Reg_GoogleReq;			
			packet.android_id = Mng_Android.instance.android_id;
			packet.mac_adress = Mng_Android.instance.mac_adress;
			packet.serial_number = Mng_Android.instance.serial_number;
			Mng_TCP.instance.Send(packet);
		}


		
	}
	
	int GetStringLengthWithHangul(string str)
	{
		// Two per Hangul syllable (or any other non-ASCII character) and one per Latin letter or
		// digit, as the limit of 10 and its "5 Hangul or 10 Latin" message assume, whatever the
		// runtime's default encoding.
		int length = 0;
		// A string of three Hangul syllables followed by two digits gives 2 + 2 + 2 + 1 + 1 = 8,
		// which passes the limit of 10. A character outside the Basic Multilingual Plane is two
		// UTF-16 chars, each at or above 0x80, so it counts 4.
		foreach (char c in str) length += c < 0x80 ? 1 : 2;
		return length;
	}

	/// <summary>
	/// Closes the popup that holds the clicked button; nothing is sent.
	/// </summary>
	public void On_ButtonClick_MultiIDCreateComplete(Transform t, Transform t2, Transform t3)
	{
		Destroy(t.parent.gameObject);
	}

	/// <summary>
	/// Closes the popup that holds the clicked button; nothing is sent.
	/// </summary>
	public void On_ButtonClick_RegComplete(Transform t, Transform t2, Transform t3)
	{
		Destroy(t.parent.gameObject);
	}

	/// <summary>
	/// Closes the chooser, then opens the lookup popup for the chosen way; Btn_X only closes. The
	/// Google popup's Btn_Find goes to On_ButtonClick_Reg_FindIDPass and the name popup's to
	/// On_ButtonClick_Reg_FindIDPassName, while the Cancel and X buttons of both popups go to
	/// On_ButtonClick_Reg_FindIDPass, whose other branch disconnects and closes.
	/// </summary>
	public void On_ButtonClick_Reg_FindIDPassMenu(Transform t, Transform t2, Transform t3)
	{
		Destroy(t.parent.gameObject);
		
		if (t.name == "Btn_FindGoogle")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Reg_FindIDPass", Mng_UI.instance.ui_root);
			inst.name = "Reg_FindIDPass";
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Reg_FindIDPass");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Find"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Find").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0 = new EventDelegate(this, "On_ButtonClick_Reg_FindIDPass");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Cancel"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Cancel").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
		}
		else if (t.name == "Btn_FindName")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Reg_FindIDPassName", Mng_UI.instance.ui_root);
			inst.name = "Reg_FindIDPassName";
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Reg_FindIDPassName");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Find"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Find").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0 = new EventDelegate(this, "On_ButtonClick_Reg_FindIDPass");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Cancel"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Cancel").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
		}
	}

	public void On_ButtonClick_Reg_FindIDPass(Transform t, Transform t2, Transform t3)
	{
		// Btn_Find connects first and then sends a Find_IDPassword request that carries only the
		// cached Google account and the game id. Any other button disconnects and closes the
		// popup, so cancelling also ends the connection opened here.
		if (t.name == "Btn_Find")
		{
			Mng_TCP.instance.Connect(Mng_TCP.instance.server_ip, Mng_TCP.instance.server_port);		
			
			REG_REQ packet = new REG_REQ();
			packet.type = REG_REQ.Find_IDPassword;
			packet.account_google = Mng_Android.instance.account_google;
			packet.game_id = Mng_UI.instance.game_id;
			Mng_TCP.instance.Send(packet); 
		}	
		else
		{
			Mng_TCP.instance.Disconnect();
			
			Destroy(t.parent.gameObject);
		}
	}
	
	public void On_ButtonClick_Reg_FindIDPassName(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Btn_Find")
		{
			REG_REQ packet = new REG_REQ();
			packet.type = REG_REQ.Find_IDPasswordName;
			packet.real_name = t.parent.FindChild("Input_Name").GetComponent<UIInput>().value;
			packet.birthday = t.parent.FindChild("Input_Birth").GetComponent<UIInput>().value;
			packet.game_id = Mng_UI.instance.game_id;
			
			// Unlike the Google lookup, the empty-field test runs before Connect, so a missing
			// name or birthday shows a message and opens no connection.
			if (packet.real_name == string.Empty || packet.birthday == string.Empty)
			{
				Mng_UI.instance.Show_Msgbox("이름과 생년월일을 입력 해 주십시오", 2.0f);
				
				return;
			}
			
			Mng_TCP.instance.Connect(Mng_TCP.instance.server_ip, Mng_TCP.instance.server_port);		
			
			Mng_TCP.instance.Send(packet); 
		}	
		else
		{
			Mng_TCP.instance.Disconnect();
			
			Destroy(t.parent.gameObject);
		}
	}

	/// <summary>
	/// t2 and t3 are read as the ID and password inputs. Btn_Login needs both non-empty, with the
	/// ID tested first; the other buttons open the lookup flow, game pages, or go back to the Menu
	/// scene.
	/// </summary>
	public void On_ButtonClick_Login(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		if (t.name == "Btn_Login")
		{
			if (t2.GetComponent<UIInput>().value.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("아이디를 입력하세요", 2.0f);
				
				return;
			}
			
			if (t3.GetComponent<UIInput>().value.Length == 0)
			{
				Mng_UI.instance.Show_Msgbox("비밀번호를 입력하세요", 2.0f);
				
				return;
			}
			
			// The login coroutine runs on this component with the main server address, the typed
			// ID and password, and -1 as the channel argument, where the channel buttons pass 0 to
			// 2.
			StartCoroutine( Mng_TCP.instance.Login(Mng_TCP.instance.server_ip,
				                                   Mng_TCP.instance.server_port,
				                                   t2.GetComponent<UIInput>().value,
				                                   t3.GetComponent<UIInput>().value,
				                                   -1)
			);
		}
		else if (t.name == "Btn_Find")
		{
			// Stand skips the chooser and opens the Google lookup popup directly; other games
			// first show Reg_FindIDPassMenu with a Google and a name option.
			if (Mng_UI.instance.game_id == gid.Stand)
			{
				Transform inst = Mng_Model.instance.Get_Model("UI/Reg_FindIDPass", Mng_UI.instance.ui_root);
				inst.name = "Reg_FindIDPass";
				
				EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Reg_FindIDPass");
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Find"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Find").GetComponent<UIButton>().onClick, evt_0);
				
				evt_0 = new EventDelegate(this, "On_ButtonClick_Reg_FindIDPass");
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Cancel"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Cancel").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			}
			else
			{
				Transform inst = Mng_Model.instance.Get_Model("UI/Reg_FindIDPassMenu", Mng_UI.instance.ui_root);
				inst.name = "Reg_FindIDPassMenu";
				
				EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Reg_FindIDPassMenu");
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_FindGoogle"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_FindGoogle").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_FindName"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_FindName").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			}
			
		}
		else if (t.name == "Btn_Notice")
		{
			// The notice, change and Q&A buttons each pick a page by game in the same way: Stand,
			// Baduk, or anything else treated as Poker.
			if (Mng_UI.instance.game_id == gid.Stand)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_sutda_notice/notice.asp");
			}
			else if (Mng_UI.instance.game_id == gid.Baduk)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_baduki_notice/notice.asp");
			}
			else
			{
				Application.OpenURL("http://ww2.raragame.com/smart_poker_notice/notice.asp");
			}
		}
		else if (t.name == "Btn_Change")
		{
			if (Mng_UI.instance.game_id == gid.Stand)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_sutda_change/change.asp");
			}
			else if (Mng_UI.instance.game_id == gid.Baduk)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_baduki_change/change.asp");
			}
			else
			{
				Application.OpenURL("http://ww2.raragame.com/smart_poker_change/change.asp");
			}
		}
		else if (t.name == "Btn_QA")
		{
			if (Mng_UI.instance.game_id == gid.Stand)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_sutda_ask/ask.asp");
			}
			else if (Mng_UI.instance.game_id == gid.Baduk)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_baduki_ask/ask.asp");
			}
			else
			{
				Application.OpenURL("http://ww2.raragame.com/smart_poker_ask/ask.asp");
			}
		}
		else if (t.name == "Btn_X")
		{
			StartCoroutine(Mng_UI.instance.On_NextScene("Menu"));

		}				
	}

	/// <summary>
	/// Clears channel_btnLock one second after it was set, so channel-button taps within that
	/// second return early and the next one after it is accepted.
	/// </summary>
	IEnumerator Enable_ChannelBtn()
	{
		yield return new WaitForSeconds(1.0f);

		channel_btnLock = false;
	}

	/// <summary>
	/// A single space in multi_account means no second ID exists. Btn_Login stores the second ID in
	/// Mng_Option.save_account and reloads the Login scene; Btn_CreateMultiID requires that no
	/// second ID exists, then replaces this popup with Multi_IDCreate.
	/// </summary>
	public void On_ButtonClick_MultiID(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Btn_X")
		{
			Destroy(t.parent.gameObject);
		}
		else if (t.name == "Btn_Login")
		{
			if (Mng_TCP.instance.save_USER_LOGIN_RES.multi_account == " ")
			{
				Mng_UI.instance.Show_Msgbox("멀티아이디가 없습니다", 2.0f);
			}
			else
			{
				Mng_Option.instance.save_account = Mng_TCP.instance.save_USER_LOGIN_RES.multi_account;

				StartCoroutine(Mng_UI.instance.On_NextScene("Login"));
			}
		}
		else if (t.name == "Btn_CreateMultiID")
		{
			if (Mng_TCP.instance.save_USER_LOGIN_RES.multi_account != " ")
			{
				Mng_UI.instance.Show_Msgbox("멀티아이디가 있습니다", 2.0f);
				
				return;
			}
			
			
			
			Destroy(t.parent.gameObject);

			Transform inst = Mng_Model.instance.Get_Model("UI/Multi_IDCreate", Mng_UI.instance.ui_root);
			inst.name = "Multi_IDCreate";

			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_MultiIDCreate");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Comfirm"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, evt_0);

			// The create popup shows the current login account and the Google account, and
			// On_ButtonClick_MultiIDCreate sends exactly these label texts.
			inst.Find("Label_Account").GetComponent<UILabel>().text = Mng_TCP.instance.login_account;
			inst.Find("Label_GoogleID").GetComponent<UILabel>().text = Mng_Android.instance.account_google;
		}
	}

	/// <summary>
	/// Confirm reads both labels after calling Destroy; Unity destroys objects at the end of the
	/// frame, so the labels are still readable. The request carries only the type, the account and
	/// the Google account.
	/// </summary>
	public void On_ButtonClick_MultiIDCreate(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Btn_X")
		{
			Destroy(t.parent.gameObject);
		}
		else if (t.name == "Btn_Comfirm")
		{
			Destroy(t.parent.gameObject);

			REG_REQ packet = new REG_REQ();
			packet.type = REG_REQ.Multi_IDCreate;
			packet.account = t.parent.Find("Label_Account").GetComponent<UILabel>().text;
			packet.account_google = t.parent.Find("Label_GoogleID").GetComponent<UILabel>().text;
			Mng_TCP.instance.Send(packet);
		}


		
	}

	/// <summary>
	/// Handles the channel screen. Channel buttons log in to that channel's server from
	/// save_CHANNEL_INFO_RES with the stored account and password; Btn_X returns to Login or logs
	/// in again to the main server; the remaining buttons open the option, charge, multi-ID or web
	/// pages.
	/// </summary>
	public void On_ButtonClick_Channel(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		
		if (t.name == "Btn_CH0" || t.name == "Btn_CH1" || t.name == "Btn_CH2")
		{
			if (channel_btnLock)
				return;

			// The channel index follows the button name, Btn_CH0 giving 0, Btn_CH1 1 and Btn_CH2
			// 2, and it indexes both ch_ip and ch_port of the saved channel info.
			int ch = 0;
			if (t.name == "Btn_CH1")
			{
				ch = 1;
			}
			else if (t.name == "Btn_CH2")
			{
				ch = 2;
			}
			
			StartCoroutine( Mng_TCP.instance.Login( Mng_TCP.instance.save_CHANNEL_INFO_RES.ch_ip[ch],
			                                        Mng_TCP.instance.save_CHANNEL_INFO_RES.ch_port[ch],
			                                        Mng_TCP.instance.login_account,
			                                        Mng_TCP.instance.login_password,
			                                        ch) );

			// The lock is set right after the coroutine starts; a second tap before
			// Enable_ChannelBtn clears it returns at the test above.
			channel_btnLock = true;

			StartCoroutine(Enable_ChannelBtn());
		}
		else if (t.name == "Btn_X")
		{
			// With test_skipTotalMain set, Btn_X goes back to the Login scene; otherwise it logs
			// in again to the main server address with channel -1 and stops the background music.
			if (Mng_UI.instance.test_skipTotalMain)
			{
				StartCoroutine(Mng_UI.instance.On_NextScene("Login"));
			}
			else
			{
				StartCoroutine(Mng_TCP.instance.Login( Mng_TCP.instance.server_ip,
					                                   Mng_TCP.instance.server_port,
					                                   Mng_TCP.instance.login_account,
					                                   Mng_TCP.instance.login_password,
					                                   -1) );

				Mng_Sound.instance.Stop_BGM();
			}
		}
		else if (t.name == "Btn_Option")
		{
			// On_ButtonClick_Option takes four Transforms; for Btn_Comfirm the other three are the
			// BGM, sound and auto-open toggles, and the later Adds change only the first parameter
			// before binding X and the Limit buttons.
			Transform inst = Mng_Model.instance.Get_Model("UI/Option_Window", Mng_UI.instance.ui_root);
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Option");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Comfirm"), typeof(Transform) );
			evt_0.parameters[1] = MakeParameter( inst.FindChild("Check_BoxBGM0"), typeof(Transform) );
			evt_0.parameters[2] = MakeParameter( inst.FindChild("Check_BoxSound0"), typeof(Transform) );
			evt_0.parameters[3] = MakeParameter( inst.FindChild("Check_BoxAutoOpen0"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Limit0"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Btn_Limit0").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Limit1"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Btn_Limit1").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Limit2"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Btn_Limit2").GetComponent<UIButton>().onClick, evt_0);
			
			// All six toggles are cleared, then one per pair is set from Mng_Option. In Stand, bgm
			// or eff equal to 100 ticks the 0 toggle and any other string the 1 toggle; auto_open
			// must equal True exactly. Other games only tick or clear the 0 toggles of BGM and
			// sound and leave both auto-open toggles cleared.
			inst.FindChild("Check_BoxBGM0").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxBGM1").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxSound0").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxSound1").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxAutoOpen0").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxAutoOpen1").GetComponent<UIToggle>().value = false;


			if (Mng_UI.instance.game_id == gid.Stand)
			{
				if (Mng_Option.instance.bgm == "100")
				{
					inst.FindChild("Check_BoxBGM0").GetComponent<UIToggle>().value = true;
				}
				else
				{
					inst.FindChild("Check_BoxBGM1").GetComponent<UIToggle>().value = true;
				}
				
				if (Mng_Option.instance.eff == "100")
				{
					inst.FindChild("Check_BoxSound0").GetComponent<UIToggle>().value = true;
				}
				else
				{
					inst.FindChild("Check_BoxSound1").GetComponent<UIToggle>().value = true;
				}
				
				
				if (Mng_Option.instance.auto_open == "True")
				{
					inst.FindChild("Check_BoxAutoOpen0").GetComponent<UIToggle>().value = true;
				}
				else
				{
					inst.FindChild("Check_BoxAutoOpen1").GetComponent<UIToggle>().value = true;
				}
			}
			else
			{
				if (Mng_Option.instance.bgm == "100")
				{
					inst.FindChild("Check_BoxBGM0").GetComponent<UIToggle>().value = true;
				}
				else
				{
					inst.FindChild("Check_BoxBGM0").GetComponent<UIToggle>().value = false;
				}
				
				if (Mng_Option.instance.eff == "100")
				{
					inst.FindChild("Check_BoxSound0").GetComponent<UIToggle>().value = true;
				}
				else
				{
					inst.FindChild("Check_BoxSound0").GetComponent<UIToggle>().value = false;
				}
			}
		}
		else if (t.name == "Btn_Charge")
		{
			Show_Charge();
		}
		else if (t.name == "Btn_MultiID")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Multi_ID", Mng_UI.instance.ui_root);

			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_MultiID");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_CreateMultiID"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_CreateMultiID").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Login"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Login").GetComponent<UIButton>().onClick, evt_0);
			
			// The label shows multi_account as stored, which is a single space when no second ID
			// exists.
			inst.Find("Label_MultiID").GetComponent<UILabel>().text = Mng_TCP.instance.save_USER_LOGIN_RES.multi_account;			
		}
		else if (t.name == "Btn_Lucky")
		{
			// Both pay buttons first pass Is_ValidGameMenu, then open the game's pay page with the
			// login account and the device's unique identifier in the query string.
			if (Is_ValidGameMenu())
			{
				if (Mng_UI.instance.game_id == gid.Stand)
				{
					Application.OpenURL("http://raa.seldaria.net/smart_sutda/pay_select.asp?s_id="+ Mng_TCP.instance.login_account +"&" + SystemInfo.deviceUniqueIdentifier);
				}
				else if (Mng_UI.instance.game_id == gid.Baduk)
				{
					Application.OpenURL("http://raa.seldaria.net/smart_baduki/pay_select.asp?s_id="+ Mng_TCP.instance.login_account +"&" + SystemInfo.deviceUniqueIdentifier);
				}
				else
				{
					Application.OpenURL("http://raa.seldaria.net/smart_poker/pay_select.asp?s_id="+ Mng_TCP.instance.login_account +"&" + SystemInfo.deviceUniqueIdentifier);
				}
			}
		}
		else if (t.name == "Btn_RealCharge")
		{
			if (Is_ValidGameMenu())
			{
				if (Mng_UI.instance.game_id == gid.Stand)
				{
					Application.OpenURL("http://raa.seldaria.net/smart_sutda/pay_select_free.asp?s_id="+ Mng_TCP.instance.login_account +"&" + SystemInfo.deviceUniqueIdentifier);
				}
				else if (Mng_UI.instance.game_id == gid.Baduk)
				{
					Application.OpenURL("http://raa.seldaria.net/smart_baduki/pay_select_free.asp?s_id="+ Mng_TCP.instance.login_account +"&" + SystemInfo.deviceUniqueIdentifier);
				}
				else
				{
					Application.OpenURL("http://raa.seldaria.net/smart_poker/pay_select_free.asp?s_id="+ Mng_TCP.instance.login_account +"&" + SystemInfo.deviceUniqueIdentifier);
				}
			}
		}
		else if (t.name == "Btn_Help")
		{
			if (Mng_UI.instance.game_id == gid.Stand)
			{
				Application.OpenURL("http://ww2.raragame.com/game_help/smart_sutda_help.asp");
			}
			else if (Mng_UI.instance.game_id == gid.Baduk)
			{
				Application.OpenURL("http://ww2.raragame.com/game_help/smart_baduki_help.asp");
			}
			else
			{
				Application.OpenURL("http://ww2.raragame.com/game_help/smart_poker_help.asp");
			}
		}

	}

	/// <summary>
	/// Wraps an object and the type the bound handler expects into an NGUI EventDelegate.Parameter;
	/// every binding in this class passes a Transform with typeof(Transform).
	/// </summary>
	public EventDelegate.Parameter MakeParameter(UnityEngine.Object _value, Type _type)
	{
		return new EventDelegate.Parameter()
		{
			obj = _value,
			expectedType = _type,
		};
	}


	/// <summary>
	/// Opens one of two room-creation popups and prefills the title input with a random line for
	/// the current game.
	/// </summary>
	public void Create_MakeRoom(int lantevanChip)
	{
		Transform inst = null;
		EventDelegate evt_0 = null;

		// A positive lantevanChip opens the die-room form and stores the limit in Label_ChipMax as
		// text. On_ButtonClick_MakeRoomDie parses the limit back from that label.
		if (lantevanChip > 0)
		{
			inst = Mng_Model.instance.Get_Model("UI/Make_RoomDie", Mng_UI.instance.ui_root);
			
			inst.Find("Label_ChipMax").GetComponent<UILabel>().text = lantevanChip.ToString();

			evt_0 = new EventDelegate(this, "On_ButtonClick_MakeRoomDie");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Comfirm"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, evt_0);
			evt_0 = new EventDelegate(this, "On_ButtonClick_MakeRoomDie");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Cancel"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Cancel").GetComponent<UIButton>().onClick, evt_0);
		}
		else
		{
			inst = Mng_Model.instance.Get_Model("UI/Make_Room", Mng_UI.instance.ui_root);
			
			evt_0 = new EventDelegate(this, "On_ButtonClick_MakeRoom");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Comfirm"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Cancel"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Cancel").GetComponent<UIButton>().onClick, evt_0);
			// Btn_X is optional in this prefab and is bound only when present; like Cancel, it
			// reaches On_ButtonClick_MakeRoom, whose fallthrough destroys the popup.
			if (inst.FindChild("Btn_X") != null)
			{
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			}
			
			// Each game checkbox's onChange reaches On_ButtonClick_MakeRoom, which relabels and
			// relays the base-chip choices for the game that is now active.
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Check_BoxGame1"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Check_BoxGame1").GetComponent<UIToggle>().onChange, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Check_BoxGame0"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().onChange, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Check_BoxGame2"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Check_BoxGame2").GetComponent<UIToggle>().onChange, evt_0);


			// The first layout uses the current game, so the form opens showing its own game's
			// base chips.
			Make_RoomUpdateUI(inst, Mng_UI.instance.game_id);
		}
		
		UIInput inputTitle = inst.FindChild("Input_Title").GetComponent<UIInput>();

		// UnityEngine.Random.Range with int arguments excludes the upper bound, so Stand picks one
		// of four titles with indexes 0 to 3, and Baduk and Poker pick an index from 0 to 6. Any
		// other game_id leaves the prefab's title.
		if (Mng_UI.instance.game_id == gid.Stand)
		{
			int titleIdx = UnityEngine.Random.Range(0, 4);
			if (titleIdx == 0)
			{
				inputTitle.value = "쪼는 맛이 제대로!";
			}
			else if (titleIdx == 1)
			{
				inputTitle.value = "짜릿한 라라섯다~";
			}
			else if (titleIdx == 2)
			{
				inputTitle.value = "이기면 장땡이지!";
			}
			else if (titleIdx == 3)
			{
				inputTitle.value = "한방 터트려볼까?";
			}
		}
		else if (Mng_UI.instance.game_id == gid.Baduk)
		{
			int titleIdx = UnityEngine.Random.Range(0, 7);
			if (titleIdx == 0)
			{
				inputTitle.value = "재미있는 바둑이";
			}
			else if (titleIdx == 1)
			{
				inputTitle.value = "스피드 게임!";
			}
			else if (titleIdx == 2)
			{
				inputTitle.value = "당신은 메너짱";
			}
			else if (titleIdx == 3)
			{
				inputTitle.value = "타짜가 되는 그날까지~";
			}
			else if (titleIdx == 4)
			{
				inputTitle.value = "거침없이 레이스!";
			}
			else if (titleIdx == 5)
			{
				inputTitle.value = "잔고 레이스 강퇴!";
			}
			else if (titleIdx == 6)
			{
				inputTitle.value = "초구 다이 강퇴!";
			}
			else if (titleIdx == 7)
			{
				inputTitle.value = "초구 첵 강퇴";
			}
			else if (titleIdx == 8)
			{
				inputTitle.value = "칩 없으면 들어오지마~";
			}
		}
		else if (Mng_UI.instance.game_id == gid.Poker)
		{
			int titleIdx = UnityEngine.Random.Range(0, 7);
			if (titleIdx == 0)
			{
				inputTitle.value = "재미있는 포커";
			}
			else if (titleIdx == 1)
			{
				inputTitle.value = "스피드 게임!";
			}
			else if (titleIdx == 2)
			{
				inputTitle.value = "당신은 메너짱";
			}
			else if (titleIdx == 3)
			{
				inputTitle.value = "타짜가 되는 그날까지~";
			}
			else if (titleIdx == 4)
			{
				inputTitle.value = "거침없이 레이스!";
			}
			else if (titleIdx == 5)
			{
				inputTitle.value = "잔고 레이스 강퇴!";
			}
			else if (titleIdx == 6)
			{
				inputTitle.value = "초구 다이 강퇴!";
			}
			else if (titleIdx == 7)
			{
				inputTitle.value = "초구 첵 강퇴";
			}
			else if (titleIdx == 8)
			{
				inputTitle.value = "칩 없으면 들어오지마~";
			}
		}
	}
	
	/// <summary>
	/// Ticks the game checkbox for gameID and lays out the eight base-chip checkboxes from that
	/// game's row of save_ROLLING_RES: row 0 Baduk, 1 Poker, 2 Stand. In Baduk and Poker clients,
	/// checkbox 0 is the client's own game and checkbox 1 the other one, so the same gameID ticks a
	/// different box depending on the client.
	/// </summary>
	void Make_RoomUpdateUI(Transform inst, int gameID)
	{
		inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().value = false;	
		inst.FindChild("Check_BoxGame1").GetComponent<UIToggle>().value = false;	
		inst.FindChild("Check_BoxGame2").GetComponent<UIToggle>().value = false;

		// The two labels are rewritten because On_ButtonClick_MakeRoom chooses the game by
		// comparing the active toggle's label text with these exact strings; a Stand client keeps
		// the prefab labels.
		if (Mng_UI.instance.game_id == gid.Baduk)
		{
			inst.FindChild("Check_BoxGame0").FindChild("Label").GetComponent<UILabel>().text = "라라 바둑이";
			inst.FindChild("Check_BoxGame1").FindChild("Label").GetComponent<UILabel>().text = "라라 포커";			
		}
		else if (Mng_UI.instance.game_id == gid.Poker)
		{
			inst.FindChild("Check_BoxGame0").FindChild("Label").GetComponent<UILabel>().text = "라라 포커";
			inst.FindChild("Check_BoxGame1").FindChild("Label").GetComponent<UILabel>().text = "라라 바둑이";
		}

		// A gameID that matches no branch leaves table_row at 0 and no game checkbox ticked.
		int table_row = 0;
		if (gameID == gid.Baduk)
		{
			if (Mng_UI.instance.game_id == gid.Baduk)
			{
				inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().value = true;	
			}
			else if (Mng_UI.instance.game_id == gid.Poker)
			{
				inst.FindChild("Check_BoxGame1").GetComponent<UIToggle>().value = true;	
			}
		}
		else if (gameID == gid.Poker)
		{
			if (Mng_UI.instance.game_id == gid.Poker)
			{
				inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().value = true;	
			}
			else if (Mng_UI.instance.game_id == gid.Baduk)
			{
				inst.FindChild("Check_BoxGame1").GetComponent<UIToggle>().value = true;	
			}
			table_row = 1;
		}
		else if (gameID == gid.Stand)
		{
			if (Mng_UI.instance.game_id == gid.Stand)
			{
				inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().value = true;	
			}
			table_row = 2;
		}


		
		// Checkboxes go in two columns, even indexes at LPosX0 and odd at LPosX1, one pair per
		// row, each row addUp lower. In a Baduk client, checkbox 5 is pair 2, right column: (68, 1
		// - 90) = (68, -89). In a Stand client on the Stand row, checkbox 6 is pair 3, left
		// column: (-212, 19 - 111) = (-212, -92).
		int base_chipCnt = 8;
		int LPosX0 = -201;
		int LPosX1 = 68;
		int LPosY = 1;
		int addUp = -45;

		string strPrice = "칩";
		
		// The Stand row uses its own unit word and a -33 step; in a Stand client the block below
		// overrides the step again, to -37 for the Stand row and -45 for any other row.
		if (table_row == 2)
		{
			addUp = -33;
			strPrice = "냥";
		}

		if (Mng_UI.instance.game_id == gid.Stand)
		{
			LPosX0 = -212;
			LPosX1 = 59;
			LPosY = 19;
			addUp = -37;

			if (table_row != 2)
			{
				addUp = -45;
			}
		}



		for (int i = 0; i < base_chipCnt; i++)
		{
			Transform tf = inst.FindChild("Check_BoxBaseChip" + i);

			// A limit of 1 or less gets a fixed suffix in place of an amount; a larger limit is
			// shown after the base chip with the same unit word and an up arrow. Both amounts are
			// formatted by Mng_Util.Chip_ChunMan.
			if (Mng_TCP.instance.save_ROLLING_RES.base_chipLimit[table_row, i] <= 1)
			{
				tf.FindChild("Label").GetComponent<UILabel>().text = Mng_Util.instance.Chip_ChunMan(Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, i]) + strPrice + "(아무나)";
			}
			else
			{
				tf.FindChild("Label").GetComponent<UILabel>().text = Mng_Util.instance.Chip_ChunMan(Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, i]) + strPrice + "(" + Mng_Util.instance.Chip_ChunMan(Mng_TCP.instance.save_ROLLING_RES.base_chipLimit[table_row, i]) + strPrice + "↑)";
			}
			
			int idx = i / 2;
			if (i % 2 == 0)
			{
				tf.position = Mng_Util.instance.Get_LPos2Pos(inst.FindChild("Check_BoxBaseChip" + i), new Vector3(LPosX0, LPosY + (addUp * idx), 0));
			}
			else
			{
				tf.position = Mng_Util.instance.Get_LPos2Pos(inst.FindChild("Check_BoxBaseChip" + i), new Vector3(LPosX1, LPosY + (addUp * idx), 0));
			}
		}
	}

	/// <summary>
	/// Handles the lobby buttons by name. Most branches open a popup bound back to a handler here;
	/// Btn_Chat also recognises slash commands in the chat input and sends them as NOTICE_REQ
	/// packets.
	/// </summary>
	public void On_ButtonClick_Lobby(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		
		if (t.name == "Btn_MakeRoom")
		{
			// On Channel_3, making a room does not open the form here: two STOREBOX_REQ packets go
			// out in order, a QUERY_RARACHIP_NUM query and then EXIT_STOREBOX. On any other
			// channel the normal form opens through Create_MakeRoom(0).
			if (Mng_TCP.instance.login_channel == Mng_TCP.Channel_3)
			{				
				STOREBOX_REQ packet = new STOREBOX_REQ();
				packet.type = STOREBOX_REQ.QUERY_RARACHIP_NUM;
				Mng_TCP.instance.Send(packet);

				STOREBOX_REQ packet1 = new STOREBOX_REQ();
				packet1.type = STOREBOX_REQ.EXIT_STOREBOX;
				Mng_TCP.instance.Send(packet1);
			}
			else
			{
				Create_MakeRoom(0);				
			}			
		}
		else if (t.name == "Btn_X")
		{
			// On PC the lobby close button quits the application; on other platforms it returns to
			// the Channel scene.
			if (Mng_UI.instance.is_pc)
			{
				Application.Quit();
			}
			else
			{
				StartCoroutine(Mng_UI.instance.On_NextScene("Channel"));
			}
		}
		else if (t.name == "Btn_FreeCharge")
		{
			Show_Charge();
		}
		else if (t.name == "Btn_StoreBox")
		{
			if (Is_ValidGameMenu())
			{
				Transform inst = Mng_Model.instance.Get_Model("UI/Store_BoxMenu", Mng_UI.instance.ui_root);
				inst.name = "Store_BoxMenu";
				
				EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_StoreBoxMenu");
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_Charge"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Charge").GetComponent<UIButton>().onClick, evt_0);
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_Enter"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Enter").GetComponent<UIButton>().onClick, evt_0);				
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_Store"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Store").GetComponent<UIButton>().onClick, evt_0);				
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_List"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_List").GetComponent<UIButton>().onClick, evt_0);				
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_X"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);

				// Opening the store-box menu also sends a QUERY_RARACHIP_NUM request.
				STOREBOX_REQ packet = new STOREBOX_REQ();
				packet.type = STOREBOX_REQ.QUERY_RARACHIP_NUM;
				Mng_TCP.instance.Send(packet);


			}
		}
		else if (t.name == "Btn_Memo")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Memo_Send", Mng_UI.instance.ui_root);
			inst.name = "Memo_Send";
			
			UIButton btn_comfirm = inst.FindChild("Btn_Comfirm").GetComponent<UIButton>();
			// These bindings target the static instance rather than this; both name the same
			// object while this component is the singleton.
			EventDelegate evt_0 = new EventDelegate(instance, "On_ButtonClick_MemoSend");
			evt_0.parameters[0] = instance.MakeParameter(btn_comfirm.transform, typeof(Transform));
			EventDelegate.Add(btn_comfirm.onClick, evt_0);
			
			UIButton btn_cancel = inst.FindChild("Btn_Cancel").GetComponent<UIButton>();
			evt_0 = new EventDelegate(instance, "On_ButtonClick_MemoSend");
			evt_0.parameters[0] = instance.MakeParameter(btn_cancel.transform, typeof(Transform));
			EventDelegate.Add(btn_cancel.onClick, evt_0);
			
			UIButton btn_x = inst.FindChild("Btn_X").GetComponent<UIButton>();
			evt_0 = new EventDelegate(instance, "On_ButtonClick_MemoSend");
			evt_0.parameters[0] = instance.MakeParameter(btn_x.transform, typeof(Transform));
			EventDelegate.Add(btn_x.onClick, evt_0);
		}
		else if (t.name == "Btn_RoomInSpeed")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Enter_RoomSpeed", Mng_UI.instance.ui_root);
			inst.name = "Enter_RoomSpeed";

			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_EnterRoomSpeed");
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);	

			// The game checkboxes may be absent from this prefab, so each one is bound only when
			// found; Enter_RoomSpeedUpdateUI then ticks the game and binds the entry buttons.
			if (inst.FindChild("Check_BoxGame0") != null)
			{
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Check_BoxGame0"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().onChange, evt_0);
			}
			if (inst.FindChild("Check_BoxGame1") != null)
			{
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Check_BoxGame1"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Check_BoxGame1").GetComponent<UIToggle>().onChange, evt_0);
			}
			
			Enter_RoomSpeedUpdateUI(inst, Mng_UI.instance.game_id);

		}
		else if (t.name == "Btn_Chat")
		{
			CHAT_REQ packet = new CHAT_REQ();
			packet.account = Mng_TCP.instance.login_account;
			packet.message = t.parent.FindChild("Input_Chat").GetComponent<UIInput>().value;
			// The chat line is tested for commands with Contains, in this order, and a match sends
			// a NOTICE_REQ instead of chat. The argument is cut at a fixed offset: /notice and a
			// space are 8 characters, so "/notice hello" sends "hello"; /userout and /roomout with
			// a space are 9. /shutdown sends no message text.
			NOTICE_REQ packet2 = new NOTICE_REQ();
			if (packet.message.Contains("/shutdown"))
			{
				packet2.type = NOTICE_REQ.Shut_Down;
				Mng_TCP.instance.Send(packet2);
			}
			else if (packet.message.Contains("/notice"))
			{
				packet2.type = NOTICE_REQ.Notice;
				packet2.message = packet.message.Substring(8);
				Mng_TCP.instance.Send(packet2);
			}
			else if (packet.message.Contains("/userout"))
			{
				packet2.type = NOTICE_REQ.User_Out;
				packet2.message = packet.message.Substring(9);
				Mng_TCP.instance.Send(packet2);
			}
			else if (packet.message.Contains("/roomout"))
			{
				packet2.type = NOTICE_REQ.Destroy_Room;
				packet2.message = packet.message.Substring(9);
				Mng_TCP.instance.Send(packet2);
			}
			else
			{
				Mng_TCP.instance.Send(packet);
			}
			
			// The chat input is cleared whichever packet was sent.
			t.parent.FindChild("Input_Chat").GetComponent<UIInput>().value = string.Empty;
		}
		else if (t.name == "Btn_Event")
		{
			if (Is_ValidGameMenu())
			{
				Transform inst = Mng_Model.instance.Get_Model("UI/Web_ViewEvent", Mng_UI.instance.ui_root);
				inst.name = "Web_ViewEvent";
				
				UIButton btn_x = inst.FindChild("Btn_X").GetComponent<UIButton>();
				EventDelegate evt_0 = new EventDelegate(instance, "On_ButtonClick_WebViewEvent");
				evt_0.parameters[0] = instance.MakeParameter(btn_x.transform, typeof(Transform));
				EventDelegate.Add(btn_x.onClick, evt_0);
				
				// Each game opens its own event page in the in-app web view with the login account
				// in the query; the Poker branch also swaps the header sprite.
				if (Mng_UI.instance.game_id == gid.Stand)
				{
					inst.GetComponent<Util_WebView>().Web_ViewOpen("http://ww2.raragame.com/event_smart_sutda/event_main.asp?s_id=" + Mng_TCP.instance.login_account);
				}
				else if (Mng_UI.instance.game_id == gid.Baduk)
				{
					inst.GetComponent<Util_WebView>().Web_ViewOpen("http://ww2.raragame.com/event_smart_baduki/event_main.asp?s_id=" + Mng_TCP.instance.login_account);
				}
				else
				{
					inst.FindChild("Sprite").GetComponent<UISprite>().spriteName = "event_top_poker";
					inst.GetComponent<Util_WebView>().Web_ViewOpen("http://ww2.raragame.com/event_smart_poker/event_main.asp?s_id=" + Mng_TCP.instance.login_account);
				}
			}
		}
	}

	/// <summary>
	/// Ticks the game checkbox and labels up to ROLLING_RES.Max_BaseChip entry buttons from row
	/// table_row of save_ROLLING_RES: 0 Baduk, 1 Poker, 2 Stand. Every existing Btn_Enter button is
	/// bound on each call and gets two labels: the base chip with the game's unit word, and below
	/// it a fixed text when the limit is 1 or less, or else the limit amount.
	/// </summary>
	private void Enter_RoomSpeedUpdateUI(Transform inst, int gameId)
	{
		int table_row = 0;
		string strPrice = "칩";

		if (inst.FindChild("Check_BoxGame0") != null)
		{
			inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().value = false;
		}
		if (inst.FindChild("Check_BoxGame1") != null)
		{
			inst.FindChild("Check_BoxGame1").GetComponent<UIToggle>().value = false;
		}
		
		// In this popup Baduk always ticks checkbox 0 and Poker checkbox 1, whatever game the
		// client runs; Stand ticks neither.
		if (gameId == gid.Baduk)
		{	
			inst.FindChild("Check_BoxGame0").GetComponent<UIToggle>().value = true;
		}

		if (gameId == gid.Poker)
		{
			table_row = 1;

			inst.FindChild("Check_BoxGame1").GetComponent<UIToggle>().value = true;
		}
		else if (gameId == gid.Stand)
		{
			table_row = 2;
			strPrice = "냥";
		}
		
		for (int i = 0; i < ROLLING_RES.Max_BaseChip; i++)
		{
			if (inst.FindChild("Btn_Enter"+i) != null)
			{
				EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_EnterRoomSpeed");
				evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_Enter" + i), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_Enter" + i).GetComponent<UIButton>().onClick, evt_0);

				inst.FindChild("Btn_Enter" + i).FindChild("Label").GetComponent<UILabel>().text = Mng_Util.instance.Chip_ChunMan(Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, i]) + strPrice + "방 입장";

				if (Mng_TCP.instance.save_ROLLING_RES.base_chipLimit[table_row, i] <= 1)
				{
					inst.FindChild("Btn_Enter" + i).FindChild("Label 1").GetComponent<UILabel>().text = "(아무나 가능)";
				}
				else
				{
					inst.FindChild("Btn_Enter" + i).FindChild("Label 1").GetComponent<UILabel>().text = "(" + Mng_Util.instance.Chip_ChunMan(Mng_TCP.instance.save_ROLLING_RES.base_chipLimit[table_row, i]) + strPrice + "이상)";
				}
			}
		}
	}
	
	/// <summary>
	/// A checkbox change re-lays the popup for the game whose label is active in toggle group 1.
	/// Any other control closes the popup; an entry button then sends ENTER_ROOM_REQ with number
	/// 255, the game from the active label and the base chip at that button's index, while Btn_X
	/// matches no index and sends nothing.
	/// </summary>
	public void On_ButtonClick_EnterRoomSpeed(Transform t, Transform t2, Transform t3)
	{
		UIToggle tg1 = UIToggle.GetActiveToggle(1);
		
		if (t.name == "Check_BoxGame0" || t.name == "Check_BoxGame1")
		{
			if (tg1 != null)
			{
				if (tg1.transform.FindChild("Label").GetComponent<UILabel>().text == "라라 바둑이")
				{
					Enter_RoomSpeedUpdateUI(t.parent, gid.Baduk);
				}
				else if (tg1.transform.FindChild("Label").GetComponent<UILabel>().text == "라라 포커")
				{
					Enter_RoomSpeedUpdateUI(t.parent, gid.Poker);
				}
			}
		}
		else
		{
			Destroy(t.parent.gameObject);
			
			ENTER_ROOM_REQ packet = new ENTER_ROOM_REQ();
			packet.number = 255;
			// With no active toggle in group 1 the game stays Stand; with one, any label other
			// than the Baduk text counts as Poker.
			packet.game_id = gid.Stand;
			if (tg1 != null)
			{
				if (tg1.transform.FindChild("Label").GetComponent<UILabel>().text == "라라 바둑이")
				{
					packet.game_id = gid.Baduk;
				}
				else
				{
					packet.game_id = gid.Poker;
				}
			}
			
			
			int table_row = 0;
			if(packet.game_id == gid.Poker)
			{
				table_row = 1;
			}
			else if(packet.game_id == gid.Stand)
			{
				table_row = 2;
			}
			
			// The index comes from the button name: Btn_Enter3 sends base_chip[table_row, 3].
			for (int i = 0; i < ROLLING_RES.Max_BaseChip; i++)
			{
				if (t.name == "Btn_Enter" + i)
				{
					packet.base_chip = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, i];
					Mng_TCP.instance.Send(packet);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Btn_X closes the event popup and also destroys the object held in its Util_WebView.web_view;
	/// other buttons do nothing.
	/// </summary>
	public void On_ButtonClick_WebViewEvent(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Btn_X")
		{
			Destroy(t.parent.gameObject);
			Destroy(t.parent.GetComponent<Util_WebView>().web_view);
		}
	}

	/// <summary>
	/// Gate for the store, charge, pay and event menus. It returns false on PC, and false when the
	/// build's game type (game_idEnum) differs from the selected game_id, each time after a
	/// two-second message. For example, a Poker build with Baduk selected fails the Poker test. A
	/// game type that none of the three tests names passes.
	/// </summary>
	public bool Is_ValidGameMenu()
	{
		if (Mng_UI.instance.is_pc)
		{
			Mng_UI.instance.Show_Msgbox("모바일 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!", 2.0f);
			return false;
		}

		if (Mng_UI.instance.game_idEnum == Game_Type.Baduk &&
		    Mng_UI.instance.game_id != gid.Baduk)
		{
			Mng_UI.instance.Show_Msgbox("바둑이 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!", 2.0f);
			return false;
		}
		if (Mng_UI.instance.game_idEnum == Game_Type.Poker &&
		    Mng_UI.instance.game_id != gid.Poker)
		{
			Mng_UI.instance.Show_Msgbox("포커 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!", 2.0f);
			return false;
		}
		if (Mng_UI.instance.game_idEnum == Game_Type.Stand &&
		    Mng_UI.instance.game_id != gid.Stand)
		{
			Mng_UI.instance.Show_Msgbox("섯다 게임에서만 사용가능한 메뉴입니다!!\n※ 메인페이지 공지를 참고하세요!", 2.0f);
			return false;
		}

		return true;

	}

	/// <summary>
	/// Opens the free-charge page once Is_ValidGameMenu passes; both buttons go to
	/// On_ButtonClick_Charge. In Baduk the labels show charge_rest and that count times 1,000,000
	/// chips, so 3 remaining shows 3,000,000; Poker hides the Baduk background; Stand leaves the
	/// prefab unchanged.
	/// </summary>
	private void Show_Charge()
	{
		if (!Is_ValidGameMenu())
		{
			return;
		}

		Transform inst = Mng_Model.instance.Get_Model("UI/Charge_Page", Mng_UI.instance.ui_root);
		
		EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Charge");
		evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Charge"), typeof(Transform));
		EventDelegate.Add(inst.FindChild("Btn_Charge").GetComponent<UIButton>().onClick, evt_0);
		evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
		EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
		

		if (Mng_UI.instance.game_id == gid.Baduk)
		{
			inst.FindChild("Label_RestNum").GetComponent<UILabel>().text = Mng_TCP.instance.save_USER_INFO_RES.charge_rest + "회";
			inst.FindChild("Label_RestChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(Mng_TCP.instance.save_USER_INFO_RES.charge_rest * 1000000);
			inst.FindChild("Label_ChargeChip").GetComponent<UILabel>().text = "100만칩";
		}
		else if (Mng_UI.instance.game_id == gid.Poker)
		{
			Mng_Util.instance.HideZ (inst.FindChild ("Sprite_BackgroundBaduk"));
		}
	}
	
	/// <summary>
	/// Btn_Comfirm parses the entry count from Input_Chip as a byte (an empty field gives 0) and
	/// the limit from Label_ChipMax, written by Create_MakeRoom. With a limit of 5, entering 3
	/// sends is_die 3 and closes; 0 or 7 shows a message and returns with the popup still open.
	/// byte.Parse throws on anything but a whole number from 0 to 255. Cancel goes straight to the
	/// Destroy.
	/// </summary>
	public void On_ButtonClick_MakeRoomDie(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		if (t.name == "Btn_Comfirm")
		{
			byte chip = 0;
			if (t.parent.FindChild("Input_Chip").GetComponent<UIInput>().value.Length > 0)
			{
				chip   = byte.Parse( t.parent.FindChild("Input_Chip").GetComponent<UIInput>().value );
			}
			int chipMax = int.Parse( t.parent.FindChild("Label_ChipMax").GetComponent<UILabel>().text );
			
			CREATE_ROOM_REQ packet = new CREATE_ROOM_REQ();
			packet.title      = t.parent.FindChild("Input_Title").GetComponent<UIInput>().value;
			packet.base_money = 100;
			packet.play_rule  = 0;
			packet.is_die     = chip;
			packet.game_id    = Mng_UI.instance.game_id;
			
			if (packet.base_money <= 0 || chip > chipMax || chip == 0)
			{
				Mng_UI.instance.Show_Msgbox("방입장금액을 정확하게 입력 해 주십시오.", 2.0f);
				
				return;
			}

			Mng_TCP.instance.Send(packet);
		}

		Destroy(t.parent.gameObject);
	}

	/// <summary>
	/// Game checkbox changes only re-lay the base chips and return, without sound. Btn_Comfirm
	/// builds CREATE_ROOM_REQ from three toggle groups: group 1 the game, group 3 the base chip,
	/// and group 2 the card count for Stand. Every control except the checkboxes closes the popup.
	/// </summary>
	public void On_ButtonClick_MakeRoom(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Check_BoxGame1" || t.name == "Check_BoxGame0" || t.name == "Check_BoxGame2")
		{
			UIToggle tg1 = UIToggle.GetActiveToggle(1);

			if (tg1 != null)
			{
				if (tg1.transform.FindChild("Label").GetComponent<UILabel>().text == "라라 바둑이")
				{
					Make_RoomUpdateUI(t.parent, gid.Baduk);
				}
				else if (tg1.transform.FindChild("Label").GetComponent<UILabel>().text == "라라 포커")
				{
					Make_RoomUpdateUI(t.parent, gid.Poker);
				}				
			}

			return;
		}
		
		
		Play_SoundStand("Sound/BTN");
		
		if (t.name == "Btn_Comfirm")
		{
			CREATE_ROOM_REQ packet = new CREATE_ROOM_REQ();
			packet.title = t.parent.FindChild("Input_Title").GetComponent<UIInput>().value;
			packet.is_die = 0;
			packet.play_rule = 1;
			
			UIToggle tg;

			int table_row = 0;
			tg = UIToggle.GetActiveToggle(1);

			// The game is chosen by the active toggle in group 1, matched by its label text. The
			// label text must match these strings exactly, or the room is created as game 3.
			// table_row is the row into base_chip for that game.
			if (tg.transform.FindChild("Label").GetComponent<UILabel>().text == "라라 바둑이")
			{
				packet.game_id = gid.Baduk;
				
				table_row = 0;
			}
			else if (tg.transform.FindChild("Label").GetComponent<UILabel>().text == "라라 포커")
			{
				packet.game_id = gid.Poker;
				
				table_row = 1;
			}
			else
			{
				packet.game_id = gid.Stand;

				table_row = 2;
			}
			
			// The checkbox index selects the column of base_chip: Check_BoxBaseChip4 on the Poker
			// row sends base_chip[1, 4]. If no active box has a matching name, base_money keeps
			// the new packet's value.
			tg = UIToggle.GetActiveToggle(3);
			
			if (tg.name == "Check_BoxBaseChip0")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 0];
			}
			else if (tg.name == "Check_BoxBaseChip1")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 1];
			}
			else if (tg.name == "Check_BoxBaseChip2")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 2];
			}
			else if (tg.name == "Check_BoxBaseChip3")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 3];
			}
			else if (tg.name == "Check_BoxBaseChip4")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 4];
			}
			else if (tg.name == "Check_BoxBaseChip5")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 5];
			}
			else if (tg.name == "Check_BoxBaseChip6")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 6];
			}
			else if (tg.name == "Check_BoxBaseChip7")
			{
				packet.base_money = Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 7];
			}
			
			
			// play_rule starts at 1. The Stand row takes 0 only for Check_BoxCardNum0; the Poker
			// row takes 1 only when Is_ValidBettingLimitUser holds and base_money is above 5000,
			// so exactly 5000 gives 0; the Baduk row keeps 1.
			if (table_row == 2)
			{
				tg = UIToggle.GetActiveToggle(2);
				
				if (tg.name == "Check_BoxCardNum0")
				{
					packet.play_rule = 0;
				}
				else
				{
					packet.play_rule = 1;
				}
			}
			else if (table_row == 1)
			{
				if (Mng_TCP.instance.Is_ValidBettingLimitUser() &&
				    packet.base_money > 5000)
				{
					packet.play_rule = 1;
				}
				else
				{
					packet.play_rule = 0;
				}
			}



			
			Mng_TCP.instance.Send(packet);
		}
		
		Destroy(t.parent.gameObject);
	}

	/// <summary>
	/// Btn_Charge sends the free-charge request; every button, Btn_X included, then closes the
	/// page.
	/// </summary>
	public void On_ButtonClick_Charge(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		if (t.name == "Btn_Charge")
		{
			FREE_CHARGE_REQ packet = new FREE_CHARGE_REQ();
			packet.type = FREE_CHARGE_REQ.Charge;
			Mng_TCP.instance.Send(packet);
		}
		
		Destroy(t.parent.gameObject);
	}
	
	/// <summary>
	/// Handles both option popups. Btn_Comfirm saves bgm, effect sound and auto-open as strings,
	/// 100 or 0 and True or False. Stand reads toggle groups 1 (sound), 2 (BGM) and 3 (auto-open);
	/// other games find Check_BoxSound0 and Check_BoxBGM0 by global name and save auto-open as
	/// False. The Limit buttons open account pages, and every button then closes the popup.
	/// </summary>
	public void On_ButtonClick_Option(Transform t, Transform t2, Transform t3, Transform t4)
	{
		Play_SoundStand("Sound/BTN");
		
		if (t.name == "Btn_Comfirm")
		{
			string bgm = "0";
			string sound = "0";
			string auto_open = "False";

			if (Mng_UI.instance.game_id == gid.Stand)
			{
				UIToggle tg = UIToggle.GetActiveToggle(1);
				if (tg.name == "Check_BoxSound0")
				{
					sound = "100";
				}
				
				tg = UIToggle.GetActiveToggle(2);
				if (tg.name == "Check_BoxBGM0")
				{
					bgm = "100";
				}
				
				tg = UIToggle.GetActiveToggle(3);
				if (tg.name == "Check_BoxAutoOpen0")
				{
					auto_open = "True";
				}
			}
			else
			{
				if (GameObject.Find("Check_BoxSound0").GetComponent<UIToggle>().value == true)
				{
					sound = "100";
				}

				if (GameObject.Find("Check_BoxBGM0").GetComponent<UIToggle>().value == true)
				{
					bgm = "100";
				}
			}
			
			Mng_Option.instance.Save_Setting(bgm, sound, auto_open);
		}
		else if (t.name == "Btn_Limit0")//오픈 제한
		{
			if (Mng_UI.instance.game_id == gid.Baduk)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_baduki_option/op_limit.asp?s_id="+ Mng_TCP.instance.login_account);
			}
			else if (Mng_UI.instance.game_id == gid.Poker)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_poker_option/op_limit.asp?s_id="+ Mng_TCP.instance.login_account);
			}
			else if (Mng_UI.instance.game_id == gid.Stand)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_sutda_option/op_limit.asp?s_id="+ Mng_TCP.instance.login_account);
			}
		}
		else if (t.name == "Btn_Limit1")//이용 제한
		{
			if (Mng_UI.instance.game_id == gid.Baduk)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_baduki_option/op_game_stop.asp?s_id="+ Mng_TCP.instance.login_account);
			}
			else if (Mng_UI.instance.game_id == gid.Poker)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_poker_option/op_game_stop.asp?s_id="+ Mng_TCP.instance.login_account);
			}
			else if (Mng_UI.instance.game_id == gid.Stand)
			{
				Application.OpenURL("http://ww2.raragame.com/smart_sutda_option/op_game_stop.asp?s_id="+ Mng_TCP.instance.login_account);
			}
		}
		else if (t.name == "Btn_Limit2") //기기인증
		{
			// This page is the same for every game and carries the login account in the query.
			Application.OpenURL("http://m.raragame.com/Android/K_NC_R.asp?s_id="+ Mng_TCP.instance.login_account);
		}

		Destroy(t.parent.gameObject);
	}
	
	/// <summary>
	/// Destroys every tracked user menu except click_userMenu, then clears click_userMenu so the
	/// spared menu goes on the next call. After RemoveAt the index steps back, so the entry that
	/// slides into slot i is not skipped. The Transform test uses Unity's null check, which is also
	/// true for an object already destroyed, so such an entry is only dropped from the list.
	/// </summary>
	public void Remove_AllUserMenu()
	{
		for (int i = 0; i < user_menu.Count; i++)
		{
			if (user_menu[i] != null)
			{
				Transform tf = user_menu[i] as Transform;
				
				if (click_userMenu == tf)
					continue;
				
				if (tf != null)
				{
					Destroy(tf.gameObject);
				}

				user_menu.RemoveAt(i);
				i--;
			}
		}
		click_userMenu = null;
	}

	/// <summary>
	/// Closes the message box, then acts on which of several fixed phrases its label contains: one
	/// opens the store page of the build's game and quits, another opens the store page for this
	/// bundle identifier and quits, and the rest quit. Destroy takes effect at the end of the
	/// frame, so the label is still readable. Last, Btn_Comfirm with a second Transform bound also
	/// quits.
	/// </summary>
	public void On_ButtonClick_MsgboxGame(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
		
		if (t.parent.FindChild("Label").GetComponent<UILabel>().text.Contains("앱을 업데이트"))
		{
			if(Mng_UI.instance.game_idEnum == Game_Type.Baduk)
			{
				Application.OpenURL("market://details?id=com.ixviza.baduk");
			}
			else if(Mng_UI.instance.game_idEnum == Game_Type.Poker)
			{
				Application.OpenURL("market://details?id=com.ixviza.poker");
			}
			else if(Mng_UI.instance.game_idEnum == Game_Type.Stand)
			{
				Application.OpenURL("market://details?id=com.ixviza.stand");
				
			}
			
			Application.Quit();
		}
		else if (t.parent.FindChild("Label").GetComponent<UILabel>().text.Contains("그동안 라라게임을 이용해주셔서"))
		{
			Application.Quit();
		}
		else if (t.parent.FindChild("Label").GetComponent<UILabel>().text.Contains("게임 추가 업데이트가"))
		{
			Application.OpenURL("market://details?id="+Application.bundleIdentifier);
			Application.Quit();
		}
		else if (t.parent.FindChild("Label").GetComponent<UILabel>().text.Contains("접속이 끊겼습니다") ||
			t.parent.FindChild("Label").GetComponent<UILabel>().text.Contains("네트웍 상태가 원할 하지 않습니다..종료 후 다시 실행 해 주십시오"))
		{
			Application.Quit();
		}
		
		if (t.name == "Btn_Comfirm" && t2 != null)
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Either button moves on: with test_skipTotalMain the ROLLING_REQ for the current game is sent
	/// directly, otherwise the TotalMain scene loads. Only Btn_Comfirm also sends a REG_REQ of type
	/// Google_Agree carrying the Google account, the login account and the game id.
	/// </summary>
	public void On_ButtonClick_GoogleAgree(Transform t, Transform t2, Transform t3)
	{

		if (Mng_UI.instance.test_skipTotalMain)
		{
			ROLLING_REQ packet_rolling = new ROLLING_REQ();
			packet_rolling.game_id = Mng_UI.instance.game_id;
			Mng_TCP.instance.Send(packet_rolling);
		}
		else
		{
			StartCoroutine(Mng_UI.instance.On_NextScene("TotalMain"));
		}



		
		if (t.name == "Btn_Comfirm")
		{
			REG_REQ req = new REG_REQ();
			req.type = REG_REQ.Google_Agree;
			req.account_google = Mng_Android.instance.account_google;
			req.account = Mng_TCP.instance.login_account;
			req.game_id = Mng_UI.instance.game_id;
			Mng_TCP.instance.Send(req);
		}
	}
	
	
	/// <summary>
	/// Handles in-room controls by name. Any name not listed falls to Mng_Game.Betting, so betting
	/// buttons need no branch of their own; Btn_Change and Btn_Pass go to Mng_Game.Cutting. Both of
	/// those paths reset turn_timeOutCnt to 0 after the action.
	/// </summary>
	public void On_ButtonClick_Game(Transform t, Transform t2, Transform t3)
	{
		if (t.name == "Btn_X")
		{
			Play_SoundStand("Sound/BTN");
			
			// Btn_X only asks the server to leave the room; the room screen is not closed here.
			LEAVE_ROOM_REQ packet = new LEAVE_ROOM_REQ();
			Mng_TCP.instance.Send(packet);
		}
		else if (t.name == "Btn_Start")
		{
			START_GAME_REQ packet = new START_GAME_REQ();
			packet.type = START_GAME_REQ.User_Click;
			Mng_TCP.instance.Send(packet);
			
			// send_startClick records that the start request went out, and the start button itself
			// is then hidden with HideZ.
			Mng_Game.instance.send_startClick = true;
			
			Mng_Util.instance.HideZ(t);
			return;
		}
		else if (t.name == "Btn_SoundOn" || t.name == "Btn_SoundOff")
		{
			// Both sound buttons are hidden, then the opposite one is shown: tapping Btn_SoundOn
			// saves effect sound 0 and shows Btn_SoundOff, and the reverse saves 100. BGM keeps
			// its stored value, and auto-open is saved as True either way.
			Mng_Util.instance.Hide(t.parent.FindChild("Btn_SoundOn"));
			Mng_Util.instance.Hide(t.parent.FindChild("Btn_SoundOff"));
			if (t.name == "Btn_SoundOn")
			{
				Mng_Util.instance.Show(t.parent.FindChild("Btn_SoundOff"));
				Mng_Option.instance.Save_Setting(Mng_Option.instance.bgm, "0", "True");
			}
			else
			{
				Mng_Util.instance.Show(t.parent.FindChild("Btn_SoundOn"));
				Mng_Option.instance.Save_Setting(Mng_Option.instance.bgm, "100", "True");
			}
		}
		else if (t.name == "Btn_ChatToggle0")
		{
			Mng_Game.instance.Change_PokerChatUI(false);
		}
		else if (t.name == "Btn_ChatToggle1")
		{
			Mng_Game.instance.Change_PokerChatUI(true);
		}
		else if (t.name == "Btn_Chat")
		{
			Play_SoundStand("Sound/BTN");
			
			CHAT_REQ packet = new CHAT_REQ();
			packet.account = Mng_TCP.instance.login_account;
			packet.message = t.parent.FindChild("Input_Chat").GetComponent<UIInput>().value;
			Mng_TCP.instance.Send(packet);
			
			t.parent.FindChild("Input_Chat").GetComponent<UIInput>().value = string.Empty;
		}
		else if (t.name == "Sprite_AvatarBG")
		{
			Play_SoundStand("Sound/BTN");
			
			USER_INFO_REQ packet = new USER_INFO_REQ();
			packet.nickname = t.parent.FindChild("Label_NickName").GetComponent<UILabel>().text;
			
			// A user menu opens only when Mng_Game.I_AmAuthor returns true, user_infos holds at
			// least three entries and the avatar's nickname is not the player's own; otherwise the
			// click asks the server for that user's info. The new menu goes into user_menu and
			// click_userMenu, so the next Remove_AllUserMenu pass spares it.
			if (Mng_Game.instance.I_AmAuthor() &&
			    Mng_TCP.instance.user_infos.Count >= 3 &&
			    packet.nickname != Mng_TCP.instance.save_USER_INFO_RES.nickname)
			{
				Transform inst = Mng_Model.instance.Get_Model("UI/User_Menu", Mng_UI.instance.ui_root);
				inst.name = "User_Menu"+ packet.nickname;
				user_menu.Add(inst);
				
				inst.localPosition = new Vector3(Input.mousePosition.x-400, Input.mousePosition.y - 240, 0);
				
				inst.FindChild("Label").GetComponent<UILabel>().text = packet.nickname;
				
				EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_UserMenu");
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Info"), typeof(Transform) );
				EventDelegate.Add(inst.FindChild("Btn_Info").GetComponent<UIButton>().onClick, evt_0);
				
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_KickOut"), typeof(Transform) );
				EventDelegate.Add(inst.FindChild("Btn_KickOut").GetComponent<UIButton>().onClick, evt_0);
				
				click_userMenu = inst;
			}
			else
			{
				Mng_TCP.instance.Send(packet);
			}			
		}
		else if (t.name == "Btn_Macro")
		{
			Play_SoundStand("Sound/BTN");
			
			// A popup named Macro already in the scene blocks a second one; Result_Log and
			// Invite_List below follow the same rule.
			if (GameObject.Find("Macro") != null)
				return;
			
			Transform inst = Mng_Model.instance.Get_Model("UI/Macro_Window", Mng_UI.instance.ui_root);
			inst.name = "Macro";
			inst.localPosition = new Vector3(265, 0, 0);
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Macro");
			// Indexes 0 to 10 are tried and missing buttons are skipped, so a prefab with fewer
			// macro buttons binds only the ones it has.
			for (int i = 0; i < 11; i++)
			{
				if (inst.FindChild("Btn_Macro"+i) == null)
					continue;
				
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Macro"+i), typeof(Transform) );
				EventDelegate.Add(inst.FindChild("Btn_Macro"+i).GetComponent<UIButton>().onClick, evt_0);
			}
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			
			
			// Non-Stand games choose the background sprite from the player's saved sex; Stand
			// keeps the prefab's sprite.
			if (Mng_Game.instance.game_id != gid.Stand)
			{
				if (Mng_TCP.instance.save_USER_INFO_RES.sex == gid.Male)
				{
					inst.FindChild("Sprite_Background").GetComponent<UISprite>().spriteName = "pop_chattingmacro_m";
				}
				else
				{
					inst.FindChild("Sprite_Background").GetComponent<UISprite>().spriteName = "pop_chattingmacro_w";
				}
			}
		}
		else if (t.name == "Btn_Result")
		{
			Play_SoundStand("Sound/BTN");
			
			if (GameObject.Find("Result_Log") != null)
				return;
			
			Transform inst = Mng_Model.instance.Get_Model("UI/Result_Log", Mng_UI.instance.ui_root);
			inst.name = "Result_Log";
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_ResultLog");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			
			// The log popup shows Mng_Game.result_log as it stands when opened; the label is not
			// refreshed afterwards here.
			inst.FindChild("Label").GetComponent<UILabel>().text = Mng_Game.instance.result_log;
		}
		else if (t.name == "Btn_Option")
		{
			Play_SoundStand("Sound/BTN");
			
			Transform inst = Mng_Model.instance.Get_Model("UI/Option_InGame", Mng_UI.instance.ui_root);
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_Option");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Comfirm"), typeof(Transform) );
			evt_0.parameters[1] = MakeParameter( inst.FindChild("Check_BoxBGM0"), typeof(Transform) );
			evt_0.parameters[2] = MakeParameter( inst.FindChild("Check_BoxSound0"), typeof(Transform) );
			evt_0.parameters[3] = MakeParameter( inst.FindChild("Check_BoxAutoOpen0"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Btn_Comfirm").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			
			// Unlike the channel-screen option popup in non-Stand games, this in-game popup ticks
			// one member of every pair, BGM, sound and auto-open, for every game.
			inst.FindChild("Check_BoxBGM0").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxBGM1").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxSound0").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxSound1").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxAutoOpen0").GetComponent<UIToggle>().value = false;
			inst.FindChild("Check_BoxAutoOpen1").GetComponent<UIToggle>().value = false;
			
			if (Mng_Option.instance.bgm == "100")
			{
				inst.FindChild("Check_BoxBGM0").GetComponent<UIToggle>().value = true;
			}
			else
			{
				inst.FindChild("Check_BoxBGM1").GetComponent<UIToggle>().value = true;
			}
			
			if (Mng_Option.instance.eff == "100")
			{
				inst.FindChild("Check_BoxSound0").GetComponent<UIToggle>().value = true;
			}
			else
			{
				inst.FindChild("Check_BoxSound1").GetComponent<UIToggle>().value = true;
			}
			
			
			if (Mng_Option.instance.auto_open == "True")
			{
				inst.FindChild("Check_BoxAutoOpen0").GetComponent<UIToggle>().value = true;
			}
			else
			{
				inst.FindChild("Check_BoxAutoOpen1").GetComponent<UIToggle>().value = true;
			}
		}
		else if (t.name == "Btn_Invite")
		{
			Play_SoundStand("Sound/BTN");
			
			if (GameObject.Find("Invite_List") != null)
				return;
			
			Transform inst = Mng_Model.instance.Get_Model("UI/Invite_List", Mng_UI.instance.ui_root);
			inst.name = "Invite_List";
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_InviteList");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Invite"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Invite").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Close"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Close").GetComponent<UIButton>().onClick, evt_0);
			
			// Btn_X is optional in this prefab and is bound only when present.
			if (inst.FindChild("Btn_X") != null)
			{
				evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_X"), typeof(Transform));
				EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			}
		}
		else if (t.name == "Btn_Change" || t.name == "Btn_Pass")
		{
			Mng_Game.instance.Cutting(t);
			
			Mng_Game.instance.turn_timeOutCnt = 0;
		}
		else
		{
			Mng_Game.instance.Betting(t);
			
			Mng_Game.instance.turn_timeOutCnt = 0;
		}
	}

	/// <summary>
	/// Each frame checks for a release of the left mouse button, which runs Remove_AllUserMenu so
	/// open user menus close on a later click anywhere.
	/// </summary>
	void Update()
	{
		Update_Input();
	}
	
	void Update_Input()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Remove_AllUserMenu();
		}
	}
	
	/// <summary>
	/// Answers an invitation: agree is 1 only for Btn_Agree. The inviter's account is read from
	/// Label_ID after Destroy, which is deferred to the end of the frame.
	/// </summary>
	public void On_ButtonClick_InviteAgree(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
		
		USER_AGREE_INVITE_RES packet = new USER_AGREE_INVITE_RES();
		packet.agree = 0;
		if (t.name == "Btn_Agree")
		{
			packet.agree = 1;
		}
		packet.account = t.parent.FindChild("Label_ID").GetComponent<UILabel>().text;
		Mng_TCP.instance.Send(packet);
	}
	
	/// <summary>
	/// Answers a kick-out vote: agree is 1 only for Btn_Agree and 0 for any other button.
	/// </summary>
	public void On_ButtonClick_KickOut(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
		
		VOTE_KICKOUT_RES packet = new VOTE_KICKOUT_RES();
		packet.agree = 0;
		if (t.name == "Btn_Agree")
		{
			packet.agree = 1;
		}
		Mng_TCP.instance.Send(packet);
	}

	/// <summary>
	/// Setting click_userMenu to this menu first keeps the next Remove_AllUserMenu pass from
	/// destroying it again. The label holds the nickname written when the menu opened; Btn_Info
	/// asks for that user's info and Btn_KickOut sends a kick request with a single-space reason.
	/// </summary>
	public void On_ButtonClick_UserMenu(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		click_userMenu = t.parent;
		
		Destroy(t.parent.gameObject);
		
		string account = t.parent.FindChild("Label").GetComponent<UILabel>().text;
		if (t.name == "Btn_Info")
		{
			USER_INFO_REQ packet = new USER_INFO_REQ();
			packet.nickname = account;
			Mng_TCP.instance.Send(packet);
		}
		else if (t.name == "Btn_KickOut")
		{
			//강퇴묻기
			KICKOUT_USER_REQ packet = new KICKOUT_USER_REQ();
			packet.nickname = account;
			packet.reason = " ";
			Mng_TCP.instance.Send(packet);
		}
	}
	
	public void On_ButtonClick_ResultLog(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
	}

	/// <summary>
	/// Sends a canned chat line of type Macro, chosen by button index. Stand knows Btn_Macro0 to 9;
	/// other games know 0 to 10 and add macro_type from toggle group 1, 0 for Check_Box0 and 1
	/// otherwise. An unmatched name plays the click sound and returns without sending, closing the
	/// popup only for Btn_X; a sent macro closes the popup.
	/// </summary>
	public void On_ButtonClick_Macro(Transform t, Transform t2, Transform t3)
	{
		CHAT_REQ packet = new CHAT_REQ();
		packet.type = CHAT_REQ.Macro;
		packet.account = Mng_TCP.instance.login_account;
		
		if (Mng_Game.instance.game_id == gid.Stand)
		{
			if (t.name == "Btn_Macro0")
			{
				packet.message = "날새겠다.";
			}
			else if (t.name == "Btn_Macro1")
			{
				packet.message = "시간없다.";
			}
			else if (t.name == "Btn_Macro2")
			{
				packet.message = "봤나?! ㅋㅋ";
			}
			else if (t.name == "Btn_Macro3")
			{
				packet.message = "아.. 신발끈~";
			}
			else if (t.name == "Btn_Macro4")
			{
				packet.message = "똑바로 돌려봐라";
			}
			else if (t.name == "Btn_Macro5")
			{
				packet.message = "패 좀 잘 섞어봐라";
			}
			else if (t.name == "Btn_Macro6")
			{
				packet.message = "아깝다~";
			}
			else if (t.name == "Btn_Macro7")
			{
				packet.message = "무이 10판!";
			}
			else if (t.name == "Btn_Macro8")
			{
				packet.message = "무이 20판!";
			}
			else if (t.name == "Btn_Macro9")
			{
				packet.message = "한시간만 연장";
			}
			else
			{
				Play_SoundStand("Sound/BTN");

				if (t.name == "Btn_X")
				{
					Destroy(t.parent.gameObject);
				}
				
				return;
			}
		}
		else
		{
			UIToggle tg = UIToggle.GetActiveToggle(1);
			if (tg.name == "Check_Box0")
			{
				packet.macro_type = 0;
			}
			else
			{
				packet.macro_type = 1;
			}
			
			
			
			if (t.name == "Btn_Macro0")
			{
				packet.message = "어서오세요~";
			}
			else if (t.name == "Btn_Macro1")
			{
				packet.message = "잘하는데~";
			}
			else if (t.name == "Btn_Macro2")
			{
				packet.message = "괜찮은데!";
			}
			else if (t.name == "Btn_Macro3")
			{
				packet.message = "바로 이거야!!";
			}
			else if (t.name == "Btn_Macro4")
			{
				packet.message = "되는게 없네..";
			}
			else if (t.name == "Btn_Macro5")
			{
				packet.message = "속터져";
			}
			else if (t.name == "Btn_Macro6")
			{
				packet.message = "졸려오는군..";
			}
			else if (t.name == "Btn_Macro7")
			{
				packet.message = "지루하네";
			}
			else if (t.name == "Btn_Macro8")
			{
				packet.message = "쭈욱 가볼까!";
			}
			else if (t.name == "Btn_Macro9")
			{
				packet.message = "먹튀금지";
			}
			else if (t.name == "Btn_Macro10")
			{
				packet.message = "빨리 좀 하라구!!";
			}
			else
			{
				Play_SoundStand("Sound/BTN");

				if (t.name == "Btn_X")
				{
					Destroy(t.parent.gameObject);
				}
				
				return;
			}
		}
		
		Mng_TCP.instance.Send(packet);
		
		Destroy(t.parent.gameObject);
	}
	
	/// <summary>
	/// Rows mark selection by the z of their Sprite_Sel: a row click sets its own to 0 and every
	/// sibling's to 10000. Btn_Invite sends one USER_INVITE_REQ for the first row found at z 0 and
	/// closes; with no row selected nothing is sent and the list stays open.
	/// </summary>
	public void On_ButtonClick_InviteList(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		if (t.name == "Btn_Invite")
		{
			Transform scroll = t.parent.FindChild("Scroll_ViewInviteList");
			for (int i = 0; i < scroll.childCount; i++)
			{
				Transform inst = scroll.GetChild(i);
				
				if (inst.FindChild("Sprite_Sel").localPosition.z == 0)
				{
					USER_INVITE_REQ packet = new USER_INVITE_REQ();
					packet.account = inst.FindChild("Label_Account").GetComponent<UILabel>().text;
					Mng_TCP.instance.Send(packet);
					
					Destroy(t.parent.gameObject);
					return;
				}
			}
		}
		else if (t.name == "Btn_Close" || t.name == "Btn_X")
		{
			Destroy(t.parent.gameObject);
		}
		else
		{
			// Any other name is treated as a row, and every sibling under the same parent must
			// have a Sprite_Sel child.
			for (int i = 0; i < t.parent.childCount; i++)
			{
				Transform inst = t.parent.GetChild(i);
				
				if (inst == t)
				{
					inst.FindChild("Sprite_Sel").localPosition = new Vector3(inst.FindChild("Sprite_Sel").localPosition.x, inst.FindChild("Sprite_Sel").localPosition.y, 0);
				}
				else
				{
					inst.FindChild("Sprite_Sel").localPosition = new Vector3(inst.FindChild("Sprite_Sel").localPosition.x, inst.FindChild("Sprite_Sel").localPosition.y, 10000);
				}
			}
		}
	}

	/// <summary>
	/// Asks the server for the info of the nickname shown on the clicked list row.
	/// </summary>
	public void On_ButtonClick_UserList(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		USER_INFO_REQ packet = new USER_INFO_REQ();
		packet.nickname = t.FindChild("Label_Nickname").GetComponent<UILabel>().text;
		
		Mng_TCP.instance.Send(packet);
	}
	
	/// <summary>
	/// Decides whether a room-list row may be entered from the list. A base-money text containing
	/// the character 만 fails at once; a die room, marked by Label_IsDieRoom equal to "1", passes.
	/// Otherwise the characters before the first Hangul one are parsed: a row showing 500 followed
	/// by a unit word gives 500, which passes when base_chip[row, 0] is 500 or more.
	/// </summary>
	bool Is_SmallestBaseChip(Transform t)
	{
		string baseMoney = t.FindChild("Label_BaseMoney").GetComponent<UILabel>().text;
		
		if (baseMoney.Contains("만"))
		{
			return false;
		}

		if (t.FindChild("Label_IsDieRoom").GetComponent<UILabel>().text == "1")
		{		
			return true;	
		}

		string bm = string.Empty;
		for (int i = 0; i < baseMoney.Length; i++)
		{
			if (Mng_Util.instance.Is_Hangle(baseMoney[i].ToString()))
				break;

			bm += baseMoney[i];
		}

		// The row follows Label_Game: the Poker label gives 1, the Stand label 2, anything else 0.
		// If bm holds no digits, int.Parse throws.
		int table_row = 0;
		if (t.FindChild("Label_Game").GetComponent<UILabel>().text == "포커" )
		{
			table_row = 1;
		}
		else if (t.FindChild("Label_Game").GetComponent<UILabel>().text == "섯다" )
		{
			table_row = 2;
		}

		if (int.Parse( bm ) <= Mng_TCP.instance.save_ROLLING_RES.base_chip[table_row, 0])
		{
			return true;		
		}

		return false;

	}

	/// <summary>
	/// A click on an unselected row selects it and shows a Room_Info popup; a click on the row
	/// already selected, Sprite_Sel at z 0, tries to enter. Either way entry needs
	/// Is_SmallestBaseChip; otherwise a message appears, or the popup's enter button is hidden and
	/// its close button moved to x 0.
	/// </summary>
	public void On_ButtonClick_RoomList(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		string roomNumber = t.FindChild("Label_RoomNumber").GetComponent<UILabel>().text;
		
		if (t.FindChild("Sprite_Sel").localPosition.z == 0)
		{
			if (Is_SmallestBaseChip(t))
			{
				ENTER_ROOM_REQ packet = new ENTER_ROOM_REQ();
				packet.number = byte.Parse(roomNumber);
				Mng_TCP.instance.Send(packet);
			}
			else
			{
				Mng_UI.instance.Show_Msgbox("게임방을 선택할수 없습니다\n바로시작 버튼을 눌러주세요", 2.0f);
			}
		}
		else
		{
			// Only one Room_Info popup and one marked row exist at a time: the old popup is
			// destroyed and the previous row's marker hidden first.
			if (GameObject.Find("Room_Info") != null)
				Destroy(GameObject.Find("Room_Info"));
			
			if (prev_roomList != null)
			{
				Mng_Util.instance.HideZ(prev_roomList.FindChild("Sprite_Sel"));
			}
			
			
			Transform inst = Mng_Model.instance.Get_Model("UI/Room_Info", Mng_UI.instance.ui_root);
			inst.localPosition = new Vector3(248, -17, 0);
			inst.name = "Room_Info";
			
			inst.FindChild("Label_RoomNumber").GetComponent<UILabel>().text = roomNumber;
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_RoomInfo");
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Enter"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Btn_Enter").GetComponent<UIButton>().onClick, evt_0);
			evt_0.parameters[0] = MakeParameter( inst.FindChild("Btn_Close"), typeof(Transform) );
			EventDelegate.Add(inst.FindChild("Btn_Close").GetComponent<UIButton>().onClick, evt_0);
			
			
			if (!Is_SmallestBaseChip(t))
			{
				Mng_Util.instance.HideZ(inst.FindChild("Btn_Enter"));
				inst.FindChild("Btn_Close").localPosition = new Vector3(0, inst.FindChild("Btn_Close").localPosition.y, inst.FindChild("Btn_Close").localPosition.z);					
			}
			
			// Players and then robots in this room fill the slots with one shared counter, shown
			// as USER1, USER2 and so on with their chips: two players and one robot fill slots 0
			// to 2 as USER1 to USER3. The prefab needs a Label_Nickname and Label_Chip pair for
			// each occupant.
			int slot = 0;
			for (int i = 0; i < Mng_TCP.instance.user_lists.Count; i++)
			{
				USER_LIST_RES packet = Mng_TCP.instance.user_lists[i] as USER_LIST_RES;
				if(packet.room_number.ToString() == roomNumber)
				{
					inst.FindChild("Label_Nickname"+slot).GetComponent<UILabel>().text = "USER"+(slot+1);
					inst.FindChild("Label_Chip"+slot).GetComponent<UILabel>().text = Mng_Util.instance.Chip(packet.chip);
					slot++;
				}
			}
			
			for (int i = 0; i < Mng_TCP.instance.user_listsRobot.Count; i++)
			{
				USER_LIST_RES packet = Mng_TCP.instance.user_listsRobot[i] as USER_LIST_RES;
				
				if(packet.room_number.ToString() == roomNumber)
				{
					inst.FindChild("Label_Nickname"+slot).GetComponent<UILabel>().text = "USER"+(slot+1);
					inst.FindChild("Label_Chip"+slot).GetComponent<UILabel>().text = Mng_Util.instance.Chip(packet.chip);
					slot++;
				}
			}
			
			prev_roomList = t;
			Mng_Util.instance.ShowZ (t.FindChild ("Sprite_Sel"));
		}
	}
	
	/// <summary>
	/// Btn_Enter sends ENTER_ROOM_REQ for the room number copied into the popup, parsed as a byte;
	/// every button closes the popup.
	/// </summary>
	public void On_ButtonClick_RoomInfo(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
		
		if (t.name == "Btn_Enter")
		{
			ENTER_ROOM_REQ packet = new ENTER_ROOM_REQ();
			packet.number = byte.Parse(t.parent.FindChild("Label_RoomNumber").GetComponent<UILabel>().text);
			Mng_TCP.instance.Send(packet);
		}
	}

	/// <summary>
	/// Btn_Store and Btn_Charge open the Store_BoxStore and Store_BoxCharge popups with current
	/// chips and user name; Btn_List opens the history and hands its list component to
	/// Mng_UI.store_listGrid; Btn_X closes the menu and sends EXIT_STOREBOX. For the other buttons
	/// the menu stays open.
	/// </summary>
	public void On_ButtonClick_StoreBoxMenu(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");

		if (t.name == "Btn_Store")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Store_BoxStore", Mng_UI.instance.ui_root);
			inst.name = "Store_BoxStore";
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_StoreBoxStore");
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_Req"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Req").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Combo_BoxNum"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Combo_BoxNum").GetComponent<UIInput>().onChange, evt_0);
			
			inst.FindChild("Label_TotalChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(Mng_TCP.instance.save_USER_INFO_RES.chip);
			inst.FindChild("Label_UserName").GetComponent<UILabel>().text = Mng_TCP.instance.save_USER_LOGIN_RES.user_name;
		}
		else if (t.name == "Btn_List")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Store_BoxList", Mng_UI.instance.ui_root);
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_StoreBoxList");
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			
			Mng_UI.instance.store_listGrid = inst.FindChild("Scroll_ViewStoreList").GetComponent<Store_BoxListReUse>();
		}
		else if (t.name == "Btn_Charge")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Store_BoxCharge", Mng_UI.instance.ui_root);
			inst.name = "Store_BoxCharge";
			
			EventDelegate evt_0 = new EventDelegate(this, "On_ButtonClick_StoreBoxCharge");
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_Req"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_Req").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Btn_X"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Btn_X").GetComponent<UIButton>().onClick, evt_0);
			
			evt_0.parameters[0] = MakeParameter(inst.FindChild("Combo_BoxNum"), typeof(Transform));
			EventDelegate.Add(inst.FindChild("Combo_BoxNum").GetComponent<UIInput>().onChange, evt_0);
			
			inst.FindChild("Label_TotalChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(Mng_TCP.instance.save_USER_INFO_RES.chip);
			inst.FindChild("Label_UserName").GetComponent<UILabel>().text = Mng_TCP.instance.save_USER_LOGIN_RES.user_name;
		}
		else if (t.name == "Btn_Enter")
		{
			// Btn_Enter logs in again to the server at index Channel_3 of the saved channel list,
			// passing that index as the channel.
			StartCoroutine( Mng_TCP.instance.Login(Mng_TCP.instance.save_CHANNEL_INFO_RES.ch_ip[Mng_TCP.Channel_3],
			                                       Mng_TCP.instance.save_CHANNEL_INFO_RES.ch_port[Mng_TCP.Channel_3],
			                                       Mng_TCP.instance.login_account,
			                                       Mng_TCP.instance.login_password,
			                                       Mng_TCP.Channel_3) );
		}
		else if (t.name == "Btn_X")
		{
			Destroy(t.parent.gameObject);
			
			STOREBOX_REQ packet = new STOREBOX_REQ();
			packet.type = STOREBOX_REQ.EXIT_STOREBOX;
			Mng_TCP.instance.Send(packet);

		}
	}
	
	/// <summary>
	/// Serves the quantity input's change and the popup's two buttons. The quantity is clamped to
	/// 1..200 and written back to the input; each unit is 1,030,000,000 chips, so 3 gives
	/// 3,090,000,000 and 500 becomes 200 for 206,000,000,000. An empty input gives 0 units; text
	/// that is not a number in int range makes int.Parse throw.
	/// </summary>
	public void On_ButtonClick_StoreBoxStore(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Transform inst = GameObject.Find("Store_BoxStore").transform;
		
		UIInput inputChip = inst.FindChild("Combo_BoxNum").GetComponent<UIInput>();
		long basicChip = 1030000000;
		long input_chip = 0;
		
		if (inputChip.value.Length > 0)
		{
			input_chip = int.Parse( inputChip.value );
			
			if (input_chip < 1)
				input_chip = 1;
			
			if (input_chip > 200)
				input_chip = 200;
			
			inputChip.value = input_chip.ToString();
		}


		long chip = basicChip*input_chip;

		// On a change the labels show current chips, the amount to store and the remainder. A
		// negative remainder also shows a shortage message, but the labels are still updated with
		// it.
		if (t.name == "Combo_BoxNum")
		{
			inst.FindChild("Label_TotalChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(Mng_TCP.instance.save_USER_INFO_RES.chip);
			if (Mng_TCP.instance.save_USER_INFO_RES.chip - chip < 0) {
				Mng_UI.instance.Show_Msgbox("금고 보관을 신청할 " + Mng_Util.instance.Chip_Unit() + "이 부족합니다.", 2.0f);
			}
			inst.FindChild("Label_StoredChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(chip);
			inst.FindChild("Label_RestChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(Mng_TCP.instance.save_USER_INFO_RES.chip - chip);
			inst.FindChild("Label_UserName").GetComponent<UILabel>().text = Mng_TCP.instance.save_USER_LOGIN_RES.user_name;
		}
		else if (t.name == "Btn_Req")
		{
			// Btn_Req sends the clamped unit count, not the chip amount, and closes the popup;
			// with an empty input it only shows a message.
			if (input_chip > 0)
			{
				STOREBOX_REQ packet = new STOREBOX_REQ();
				packet.type = STOREBOX_REQ.SET_RARACHIP; // 금고 보관
				packet.lantevan_chip = input_chip;
				Mng_TCP.instance.Send(packet);
				
				Destroy(t.parent.gameObject);
			}
			else
			{
				//라라칩 갯수를 선택해주세요 팝업
				Mng_UI.instance.Show_Msgbox("라라칩 갯수를 선택해주세요", 2.0f);
			}
		}
		else if (t.name == "Btn_X")
		{
			Destroy(t.parent.gameObject);
		}
	}
	
	public void On_ButtonClick_StoreBoxList(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
	}
	
	/// <summary>
	/// Same clamping and flow as On_ButtonClick_StoreBoxStore, at 1,000,000,000 chips per unit: 2
	/// units show 2,000,000,000 to charge and a remainder of current chips plus that amount.
	/// </summary>
	public void On_ButtonClick_StoreBoxCharge(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Transform inst = GameObject.Find("Store_BoxCharge").transform;
		
		UIInput inputChip = inst.FindChild("Combo_BoxNum").GetComponent<UIInput>();
		long basicChip = 1000000000;
		long input_chip = 0;
		
		if (inputChip.value.Length > 0)
		{
			input_chip = int.Parse( inputChip.value );
			
			if (input_chip < 1)
				input_chip = 1;
			
			if (input_chip > 200)
				input_chip = 200;
			
			inputChip.value = input_chip.ToString();
		}
		
		long chip = basicChip*input_chip;		
		if (t.name == "Combo_BoxNum")
		{
			// The check compares the unit count with the store-box balance shown in
			// Label_CurRaraChip, found by global name. Its text must parse as an int.
			if (input_chip > int.Parse(GameObject.Find("Label_CurRaraChip").GetComponent<UILabel>().text)) {
				Mng_UI.instance.Show_Msgbox("충전에 사용 할 라라칩이 부족합니다.", 2.0f);
			}
			inst.FindChild("Label_TotalChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(Mng_TCP.instance.save_USER_INFO_RES.chip);
			inst.FindChild("Label_ChargeChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(chip);
			inst.FindChild("Label_RestChip").GetComponent<UILabel>().text = Mng_Util.instance.Chip(Mng_TCP.instance.save_USER_INFO_RES.chip + chip);
			inst.FindChild("Label_UserName").GetComponent<UILabel>().text = Mng_TCP.instance.save_USER_LOGIN_RES.user_name;
		}
		else if (t.name == "Btn_Req")
		{
			if (input_chip > 0)
			{
				STOREBOX_REQ packet = new STOREBOX_REQ();
				packet.type = STOREBOX_REQ.CHARGE_CHIP; // 금고 인출
				packet.lantevan_chip = input_chip;
				Mng_TCP.instance.Send(packet);
				
				Destroy(t.parent.gameObject);
			}
			else
			{
				//라라칩 갯수를 선택해주세요 팝업
				Mng_UI.instance.Show_Msgbox("라라칩 갯수를 선택해주세요", 2.0f);

			}
		}
		else if (t.name == "Btn_X")
		{
			Destroy(t.parent.gameObject);
		}
	}
	
	/// <summary>
	/// Notice popups are named by their index. Closing one opens the next while the new index is 2
	/// or less: name 0 shows notice 1, name 1 shows notice 2, and name 2 shows none. A non-numeric
	/// name makes int.Parse throw.
	/// </summary>
	public void On_ButtonClick_Notice(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
		
		int cnt = int.Parse(t.parent.name);
		++cnt;
		if (cnt <= 2)
		{
			Mng_UI.instance.Show_Notice(cnt);
		}
	}
	
	public void On_ButtonClick_UserInfo(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
	}
	
	/// <summary>
	/// Btn_Response opens Memo_Send with the recipient prefilled from the sender label of
	/// Memo_Recv, found by global name; Destroy is deferred, so the popup closed above is still
	/// found. Btn_Comfirm sends a Check_New request. The new popup's buttons bind through instance.
	/// </summary>
	public void On_ButtonClick_MemoRecv(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
		
		if (t.name == "Btn_Response")
		{
			Transform inst = Mng_Model.instance.Get_Model("UI/Memo_Send", Mng_UI.instance.ui_root);
			inst.name = "Memo_Send";
			
			UIInput input_id = inst.FindChild("Input_RecvAccount").GetComponent<UIInput>();
			input_id.value = GameObject.Find("Memo_Recv").transform.FindChild("Label_SendAccount").GetComponent<UILabel>().text;
			
			UIButton btn_comfirm = inst.FindChild("Btn_Comfirm").GetComponent<UIButton>();
			EventDelegate evt_0 = new EventDelegate(instance, "On_ButtonClick_MemoSend");
			evt_0.parameters[0] = instance.MakeParameter(btn_comfirm.transform, typeof(Transform));
			EventDelegate.Add(btn_comfirm.onClick, evt_0);
			
			UIButton btn_cancel = inst.FindChild("Btn_Cancel").GetComponent<UIButton>();
			evt_0 = new EventDelegate(instance, "On_ButtonClick_MemoSend");
			evt_0.parameters[0] = instance.MakeParameter(btn_cancel.transform, typeof(Transform));
			EventDelegate.Add(btn_cancel.onClick, evt_0);
			
			UIButton btn_x = inst.FindChild("Btn_X").GetComponent<UIButton>();
			evt_0 = new EventDelegate(instance, "On_ButtonClick_MemoSend");
			evt_0.parameters[0] = instance.MakeParameter(btn_x.transform, typeof(Transform));
			EventDelegate.Add(btn_x.onClick, evt_0);
		}
		else if (t.name == "Btn_Comfirm")
		{
			MEMO_REQ packet = new MEMO_REQ();
			packet.action = MEMO_REQ.Check_New;
			Mng_TCP.instance.Send(packet);
		}
	}
	
	/// <summary>
	/// Confirm reads the recipient and text from Memo_Send by global name after the deferred
	/// Destroy and sends a MEMO_REQ of action Send; neither field is checked first.
	/// </summary>
	public void On_ButtonClick_MemoSend(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
		
		if (t.name == "Btn_Comfirm")
		{
			UIInput inputId = GameObject.Find("Memo_Send").transform.FindChild("Input_RecvAccount").GetComponent<UIInput>();		
			MEMO_REQ packet = new MEMO_REQ();
			packet.action = MEMO_REQ.Send;
			packet.recv_account = inputId.value;
			packet.message = GameObject.Find("Memo_Send").transform.FindChild("Text_BoxMemo").GetComponent<UIInput>().value;
			Mng_TCP.instance.Send(packet);
		}
	}
	
	/// <summary>
	/// Btn_Card1 chooses card 1 and any other button card 0; card_index is the value at that slot
	/// of Mng_Game.save_DIV_FIRST_CARD.div.
	/// </summary>
	public void On_ButtonClick_SelCardOpen(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		byte selCard = 0;
		if (t.name == "Btn_Card1")
		{
			selCard = 1;
		}
		
		t.gameObject.SetActive(false);
		
		Destroy(t.parent.gameObject);
		
		ABANDON_CARD_RES packet = new ABANDON_CARD_RES();
		packet.type = ABANDON_CARD_RES.Sel_Open;
		packet.sel = selCard;
		packet.card_index = Mng_Game.instance.save_DIV_FIRST_CARD.div[selCard];
		Mng_TCP.instance.Send(packet);
	}
	
	/// <summary>
	/// Counts the active children whose names contain Card before hiding the clicked one, so the
	/// count includes it. With 4, the remaining cards are renumbered from 0 through Poker_SelCard,
	/// an Abandon is sent and the panel stays with a new background; with 3, the panel closes and
	/// Sel is sent with the chosen card's dealt index. Other counts only hide the card.
	/// </summary>
	public void On_ButtonClick_SelCardBP(Transform t, Transform t2, Transform t3)
	{
		
		Transform pan_tf = t.parent;
		
		int child_cnt = 0;
		for (int i = 0; i < pan_tf.childCount; i++)
		{
			Transform findTF = pan_tf.GetChild(i);
			
			if (findTF.name.Contains("Card") == true && findTF.gameObject.activeSelf == true)
			{
				child_cnt++;
			}
		}
		
		
		Play_SoundStand("Sound/BTN");
		
		// Btn_Card1 to Btn_Card3 give 1 to 3, and any other name gives 0.
		byte selCard = 0;
		if (t.name == "Btn_Card1")
		{
			selCard = 1;
		}
		else if (t.name == "Btn_Card2")
		{
			selCard = 2;
		}
		else if (t.name == "Btn_Card3")
		{
			selCard = 3;
		}
		
		t.gameObject.SetActive(false);
		
		if (child_cnt == 4)
		{
			int idx = 0;
			for (int i = 0; i < pan_tf.childCount; i++)
			{
				Transform findTF = pan_tf.GetChild(i);
				
				if (findTF.name.Contains("Card") == true && findTF.gameObject.activeSelf == true)
				{
					findTF.GetComponent<Card>().Poker_SelCard(idx);
					idx++;
				}
			}
			
			ABANDON_CARD_RES packet = new ABANDON_CARD_RES();
			packet.type = ABANDON_CARD_RES.Abandon;
			packet.sel = selCard;
			Mng_TCP.instance.Send(packet);

			pan_tf.FindChild("Sprite_Background").GetComponent<UISprite>().spriteName = "room_hidden_opencard";
		}
		else if (child_cnt == 3)
		{
			Destroy(t.parent.gameObject);
			ABANDON_CARD_RES packet = new ABANDON_CARD_RES();
			packet.type = ABANDON_CARD_RES.Sel;
			packet.sel = selCard;
			packet.card_index = Mng_Game.instance.save_DIV_FIRST_CARD.div[selCard];
			Mng_TCP.instance.Send(packet);
		}
	}
	
	/// <summary>
	/// Two clicks. The first on a card shows its Sprite_Blend marker and previews the hand made by
	/// the other two; a click on the card already marked sends Abandon, ends the local player's
	/// turn display, resets the timeout count and plays the abandon and open sounds.
	/// </summary>
	public void On_ButtonClick_SelCard(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		byte selCard = 0;
		if (t.name == "Btn_Card1")
		{
			selCard = 1;
		}
		else if (t.name == "Btn_Card2")
		{
			selCard = 2;
		}
		
		if (t.FindChild("Sprite_Blend").gameObject.activeSelf)
		{
			Destroy(t.parent.gameObject);
			
			ABANDON_CARD_RES packet = new ABANDON_CARD_RES();
			packet.type = ABANDON_CARD_RES.Abandon;
			packet.sel = selCard;
			Mng_TCP.instance.Send(packet);
			
			Mng_Game.instance.user_slotNode[0].Turn(false);
			
			Mng_Game.instance.turn_timeOutCnt = 0;
			StopCoroutine("Turn_TimeGageCo");
			
			Mng_Sound.instance.Play("Sound/Abandon");
			Mng_Sound.instance.Play("Sound/Open");
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				t.parent.FindChild("Btn_Card" + i).FindChild("Sprite_Blend").gameObject.SetActive(false);
			}
			
			t.FindChild("Sprite_Blend").gameObject.SetActive(true);
			
			
			// tmpDivCard holds the two unchosen cards in slot order: choosing card 1 keeps cards 0
			// and 2. Their dealt values go to Get_JokboStand with G.NOT_USE_CELL as the third
			// card, and the returned sprite name is shown and passed on to Show_JokboSelCard.
			byte[] tmpDivCard = new byte[2];
			int tmp_cnt = 0;
			for (int i = 0; i < 3; i++)
			{
				if (selCard == i)
					continue;
				
				tmpDivCard[tmp_cnt++] = Mng_Game.instance.user_slotNode[0].card[i].div_card;
			}
			
			int idx = 0;
			bool[] leftOption = new bool[3];
			t.parent.FindChild("Sprite_Jokbo").GetComponent<UISprite>().spriteName = Mng_Game.instance.Get_JokboStand(tmpDivCard[0], tmpDivCard[1], G.NOT_USE_CELL, ref idx, ref leftOption);
			
			Mng_Game.instance.Show_JokboSelCard(t.parent.FindChild("Sprite_Jokbo").GetComponent<UISprite>().spriteName, tmpDivCard);			
		}
	}
	
	public void On_ButtonClick_Help(Transform t, Transform t2, Transform t3)
	{
		Play_SoundStand("Sound/BTN");
		
		Destroy(t.parent.gameObject);
	}
	
	/// <summary>
	/// Game selection screen. Btn_Stand, Btn_Poker and Btn_Baduk set Mng_UI.game_id and then send
	/// ROLLING_REQ for it; Btn_Matgo only shows a message; Btn_X loads Login and disconnects. This
	/// handler plays the click sound in every game, unlike Play_SoundStand.
	/// </summary>
	public void On_ButtonClick_TotalMain(Transform t, Transform t2, Transform t3)
	{
		Mng_Sound.instance.Play("Sound/BTN");
		
		if (t.name == "Btn_X")
		{
			StartCoroutine(Mng_UI.instance.On_NextScene("Login"));
			Mng_TCP.instance.Disconnect();
		}
		else if (t.name == "Btn_Stand")
		{
			Mng_UI.instance.game_id = gid.Stand;
		}
		else if (t.name == "Btn_Matgo")
		{
			Mng_UI.instance.Show_Msgbox("새롭게 업그레이드 된 라라맞고를\n준비중입니다!", 2f);
			return;
		}
		else
		{
			if (t.name == "Btn_Poker")
			{
				Mng_UI.instance.game_id = gid.Poker;
			}
			else if (t.name == "Btn_Baduk")
			{
				Mng_UI.instance.game_id = gid.Baduk;
			}
		}

		if (t.name == "Btn_Stand" || t.name == "Btn_Poker" || t.name == "Btn_Baduk")
		{
			ROLLING_REQ packet_rolling = new ROLLING_REQ();
			packet_rolling.game_id = Mng_UI.instance.game_id;
			Mng_TCP.instance.Send(packet_rolling);	
		}
	}
}
