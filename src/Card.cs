/*
 * Drives one playing-card sprite through a hand's animations: dealing from a start point into a
 * seat slot, lifting and lowering, swapping for a new card, sliding in for a reveal, and folding.
 * Public calls such as Div, Change, Cutting, Open_CloseCard and Poker_SelCard only set a target
 * position and a state flag. FixedUpdate then eases the card toward that target each physics tick
 * and clears the flag on arrival. Calc_Pos, run from Div, Sel or Game_Situation, must fill the
 * slot positions from the seat index rpos and hand index num before those targets mean anything.
 * Face sprites come from Get_CardSprName, which maps a card index to an atlas name per game type.
 */
using UnityEngine;
using System.Collections;

public class Card : MonoBehaviour
{
	/// <summary>
	/// Card index shown or about to be shown; G.NOT_USE_CELL means unknown, which Get_CardSprName
	/// renders as a card back.
	/// </summary>
	public byte	div_card		= G.NOT_USE_CELL;
	/// <summary>
	/// Card index currently lifted by Cutting; G.NOT_USE_CELL means the card rests in its slot, and
	/// OnPress toggles between the two.
	/// </summary>
	public byte	cutting_card	= G.NOT_USE_CELL;

	// 카드 타입
	public const byte	Clover			= 0;
	/// <summary>
	/// Suits are compared against index / 13 in Get_CardSprName, so Heart covers indices 13 to 25.
	/// </summary>
	public const byte	Heart			= 1;
	public const byte	Diamond			= 2;
	public const byte	Spade			= 3;

	// Object
	UISprite				spr_card;

	// Position
	Vector3					div_pos;
	/// <summary>
	/// Target used by Die; Calc_Pos sets it equal to div_pos in Baduk and Poker, and to a separate
	/// Div*_Die anchor in Stand.
	/// </summary>
	Vector3					die_pos;
	/// <summary>
	/// Start and end of the reveal slide run by the open flag; Open_CloseCard jumps to the start
	/// and FixedUpdate eases to the end.
	/// </summary>
	Vector3					close_openPosStart		= Vector3.zero;
	Vector3					close_openPosEnd		= Vector3.zero;
	Vector3					div_startPos			= Vector3.zero;
	/// <summary>
	/// Slot position raised 20 local units, used as the Cutting target.
	/// </summary>
	Vector3					cutting_UPPos			= Vector3.zero;
	Vector3					cutting_pos				= Vector3.zero;

	// 상태
	bool					div;
	/// <summary>
	/// Index of this card within its hand, starting at 0; it picks the slot anchors and the x
	/// offset.
	/// </summary>
	int						num;
	/// <summary>
	/// Seat index; seat 0 gets the local-player face sprites, the half-alpha fold and the peel
	/// cover handling.
	/// </summary>
	int						rpos;
	int						play_rule;
	public Card_Zzoigi		card_zzoigi;

	// 상태 값
	float					div_speed				= 0f;
	float					change_speed			= 0f;
	float					cutting_UPSpeed			= 0f;
	/// <summary>
	/// FixedUpdate and Die do nothing until a deal, Game_Situation or Poker_SelCard sets this.
	/// </summary>
	bool					is_use;
	bool					open;
	bool					cutting;

	// 캐쉬
	Transform				user_slotTrans;

	// 포커
	bool					poker_selCard;
	Vector3					poker_selCardPos;

	// 바둑이
	int						change					= 0;

	/// <summary>
	/// Div and Poker_SelCard overwrite div_speed again, so a changed Mng_UI value takes effect at
	/// the next deal.
	/// </summary>
	void Start()
	{
		spr_card		= GetComponent<UISprite>();
		card_zzoigi		= GetComponent<Card_Zzoigi>();

		if(Mng_UI.instance.game_id == (int)Game_Type.Stand)
		{
			div_speed = Mng_UI.instance.test_divCardSpeed;
		}
		else
		{
			div_speed		= Mng_UI.instance.test_divCardSpeedBP;
		}

		cutting_UPSpeed	= Mng_UI.instance.test_cuttingUPSpeed;
		change_speed	= Mng_UI.instance.test_changeSpeed;
	}

	public void Create(Vector3 divStartPos, int rp, int n)
	{
		gameObject.SetActive(true);
		// Parks the card 10000 local units to the side, off screen, until a deal moves it.
		transform.localPosition	= new Vector3(10000f, 0f, 0f);

		div_startPos	= divStartPos;
		num				= n;
		rpos			= rp;
	}

	// 카드 사용 안하는 카드 타입 화면에 표기한다
	public void Show_NotUse(bool isUse)
	{
		// Requires a child named Sprite_IsUse carrying a UISprite.
		transform.FindChild("Sprite_IsUse").GetComponent<UISprite>().enabled = isUse;
	}

	public void Cutting(byte cuttingCard, bool isCardOpenUP)
	{
		cutting_card	= cuttingCard;

		// A real card lifts to cutting_UPPos; G.NOT_USE_CELL drops it back to div_pos.
		if(cuttingCard != G.NOT_USE_CELL)
		{
			cutting_pos		= cutting_UPPos;
		}
		else
		{
			cutting_pos		= div_pos;
		}
		
		cutting			= true;

		// open outranks cutting in FixedUpdate's else-if chain, so clearing it lets the lift run
		// instead of waiting for a reveal slide.
		if(isCardOpenUP) open = false;
	}

	public void Poker_SelCard(int order)
	{
		is_use				= true;
		poker_selCard		= true;
		div_speed			= Mng_UI.instance.test_divCardSpeedBP;
		// Local x is -100 + order × 100, so orders 0, 1 and 2 line up at -100, 0 and 100, 10 units
		// below.
		poker_selCardPos	= Mng_Util.instance.Get_LPos2Pos(transform, new Vector3(-100 + (order * 100), -10f, 0f));
	}

	public void Change(byte changeCard)
	{
		// The card shows its back while it travels out; the new face appears only on the return
		// leg in FixedUpdate.
		Open_Card(G.NOT_USE_CELL);

		div_card	= changeCard;
		change		= 1;
	}

	void OnPress(bool pressed)
	{
		// In Baduk a press toggles the card between raised and resting.
		if(Mng_Game.instance.game_id == (int)Game_Type.Baduk)
		{
			if(pressed)
			{
				if(cutting_card == G.NOT_USE_CELL)
				{
					Cutting(div_card, false);
				}
				else
				{
					Cutting(G.NOT_USE_CELL, false);
				}

				Mng_Game.instance.Play_SoundGameID("Card_Sel");
			}
		}
	}

	public void Sel(byte divCard, int playRule)
	{
		Div(divCard, playRule, false);

		// The first two cards get rest and fold targets 5 local units above their current local
		// position, and for seat 0 the overlay is shown again after Div cleared it.
		if(num == 0 || num == 1)
		{		
			die_pos = div_pos = Mng_Util.instance.Get_LPos2Pos(transform, new Vector3(transform.localPosition.x, transform.localPosition.y + 5f, 0f));
			
			if(rpos == 0)
			{
				Show_NotUse(true);
			}
		}
	}

	// 바둑이 분배시 정렬하기
	public void Stand_DivArrange()
	{
		// Re-targets the card to its three-card anchor Div3_Pos{num} and restarts the slide.
		if(rpos == 0)
		{
			div_pos = user_slotTrans.FindChild("Div3_Pos" + num).transform.position;
		}
		else
		{
			div_pos = user_slotTrans.FindChild("Div3_Pos" + num).transform.position;
		}
		div = true;
	}

	// 카드가 왼쪽에서 나오는 모션 Sound == 초기 분배시에만 사용(Sound가 그 기준임)
	public void Div(byte divCard, int playRule, bool sound)
	{
		// With sound this is an initial deal: the card jumps to div_startPos so it visibly slides
		// in; without it the slide starts from wherever the card is.
		if(sound)
		{
			transform.position	= div_startPos;
		}

		// Targets must be computed before div is set, because FixedUpdate reads div_pos on the
		// next tick.
		Calc_Pos(playRule);
		div			= true;
		div_card	= divCard;

		if(Mng_UI.instance.game_id == (int)Game_Type.Stand)
		{
			div_speed = Mng_UI.instance.test_divCardSpeed;
		}
		else
		{
			div_speed		= Mng_UI.instance.test_divCardSpeedBP;
		}

		if(sound)
		{
			// is_regame 1 plays the re-deal sound instead of the game's normal deal sound.
			if(Mng_Game.instance.save_DIV_FIRST_CARD.is_regame == 1)
			{
				Mng_Sound.instance.Play("Sound/Re_Div");
			}
			else
			{
				Mng_Game.instance.Play_SoundGameID("Div");
			}
		}

		Show_NotUse(false);
		is_use		= true;

		// For seat 0 only the peel cover is moved off screen; the Card_Zzoigi object itself stays
		// in place.
		if(rpos == 0) card_zzoigi.Hide(false);
	}

	public void Die()
	{
		// Cards never dealt stay parked off screen.
		if(!is_use)
		{
			return;
		}

		// 바둑이
		if(Mng_Game.instance.game_id == (int)Game_Type.Stand)
		{
			Show_NotUse(true);

			// Under Play_Rule0 the third card keeps its place and only gets the overlay.
			if(play_rule == ROOM_INFO_RES.Play_Rule0 && num == 2) return;
		}
		// 다이 표기
		else if(rpos == 0)
		{
			spr_card.alpha = 0.5f;
		}

		// 포커는 자신 이외의 유져는 오픈혀준ㄷ
		if(Mng_Game.instance.game_id == (int)Game_Type.Poker && rpos != 0)
		{
			// Another player's folded poker card is dimmed only if its value was known, then
			// turned face down.
			if(div_card != G.NOT_USE_CELL)
			{
				spr_card.alpha = 0.5f;
			}
			Open_Card(G.NOT_USE_CELL);
		}

		// In Baduk and Poker die_pos equals div_pos, so the card stays where it is.
		transform.position	=  die_pos;
	}

	/// <summary>
	/// Returns the card to its undealt state: parked, face down, full alpha and every motion flag
	/// cleared, so FixedUpdate skips it until the next deal.
	/// </summary>
	public void Init()
	{
		transform.position	= new Vector3(10000f, 0f, 0f);
		Open_Card(G.NOT_USE_CELL);

		div_card	= G.NOT_USE_CELL;		// 초기화

		Show_NotUse(false);
		is_use		= false;
		spr_card.alpha	= 1f;
		div			= false;
		open		= false;
		cutting		= false;
		change		= 0;

		// poker
		poker_selCard	= false;
	}

	void Calc_Pos(int playRule)
	{
		play_rule		= playRule;

		// The seat root is looked up by name once and cached, so an object named User_Slot{rpos}
		// must exist at the first deal.
		if(user_slotTrans == null)
		{
			user_slotTrans = GameObject.Find("User_Slot" + rpos).transform;
		}

		int y = 0;
		int x = 0;
		int gab = 0;

		// few 게임 제외
		if(Mng_Game.instance.game_id == (int)Game_Type.Stand)
		{
			// Play_Rule0 uses two-card anchors for every card, and the reveal slides from
			// Div2_Pos0 to this card's slot.
			if(play_rule == ROOM_INFO_RES.Play_Rule0)
			{
				div_pos				= user_slotTrans.FindChild("Div2_Pos" + num).transform.position;
				die_pos				= user_slotTrans.FindChild("Div2_Die" + num).transform.position;

				close_openPosStart	= user_slotTrans.FindChild("Div2_Pos0").transform.position;
				close_openPosEnd	= user_slotTrans.FindChild("Div2_Pos" + num).transform.position;
			}
			else
			{
				// 4인, 6인

				if(rpos == 0)
				{
					// Other rules use Div2 anchors for the first two cards and Div3 anchors from
					// the third on, while fold spots always come from Div3_Die.
					if(num == 0 || num == 1)
					{
						div_pos		= user_slotTrans.FindChild("Div2_Pos" + num).transform.position;
					}
					else
					{
						div_pos		= user_slotTrans.FindChild("Div3_Pos" + num).transform.position;
					}
					die_pos		= user_slotTrans.FindChild("Div3_Die" + num).transform.position;
				}
				else
				{
					if(num == 0 || num == 1)
					{
						div_pos		= user_slotTrans.FindChild("Div2_Pos" + num).transform.position;
					}
					else
					{
						div_pos		= user_slotTrans.FindChild("Div3_Pos" + num).transform.position;
					}
					die_pos		= user_slotTrans.FindChild("Div3_Die" + num).transform.position;
				}

				// 숫자 였을 경우
				if(num <= 1)
				{
					// Only the first two cards get a new reveal path, from Div3_Pos0 to their Div2
					// slot; later cards keep the previous values.
					close_openPosStart	= user_slotTrans.FindChild("Div3_Pos0").transform.position;
					close_openPosEnd	= user_slotTrans.FindChild("Div2_Pos" + num).transform.position;
				}
			}
		}
		else
		{
			if(Mng_Game.instance.game_id == (int)Game_Type.Baduk)
			{
				// Seat 0 uses wider spacing (62) than seats 1 to 4 (36); a seat outside 0 to 4
				// keeps x and y at 0.
				gab = 36;

				if(rpos == 0)
				{
					x = 5;
					y = -14;
					gab = 62;
				}
				else if(rpos == 1 || rpos == 2)
				{
					x = 68;
					y = 1;
				}
				else if(rpos == 3 || rpos == 4)
				{
					x = 105;
					y = 1;
				}
			}
			else if(Mng_Game.instance.game_id == (int)Game_Type.Poker)
			{
				// Poker packs cards tighter: 28 apart for seat 0 and 20 for the other seats.
				gab = 20;

				if(rpos == 0)
				{
					x = 82;
					y = -14;
					gab = 28;
				}
				else if(rpos == 1 || rpos == 2)
				{
					x = 68;
					y = 1;
				}
				else if(rpos == 3 || rpos == 4)
				{
					x = 105;
					y = 1;
				}
			}

			// Slot x is x + gab × num. For Baduk seat 0, card 2 gives 5 + 62 × 2 = 129 at y -14,
			// and its lift target is at y 6; Mng_Util.Get_LPos2Pos converts these local values
			// into the stored positions.
			die_pos		= div_pos	= Mng_Util.instance.Get_LPos2Pos(transform, new Vector3(x + (gab * num), y, 0f));
			cutting_UPPos			= Mng_Util.instance.Get_LPos2Pos(transform, new Vector3(x + (gab * num), y + 20, 0f));

			// The reveal slide starts at the hand's first slot and ends at this card's slot.
			close_openPosStart		= Mng_Util.instance.Get_LPos2Pos(transform, new Vector3(x, y, 0f));
			close_openPosEnd		= div_pos;
		}
	}

	// 게임 진행중일때 카드 표시법
	public void Game_Situation(int playRule, byte divCard)
	{
		// Places a card straight into its slot with its face shown, with no deal animation, and
		// marks it in use.
		Calc_Pos(playRule);

		gameObject.SetActive(true);
		transform.position	= div_pos;
		Open_Card(divCard);

		is_use		= true;
		div_card	= divCard;
	}

	/// <summary>
	/// The four movement states are exclusive and are checked in the order div, change, open,
	/// cutting; the poker selection slide runs separately after them in the same tick. Each uses
	/// Lerp with t = deltaTime × speed, which covers that fraction of the remaining gap per tick:
	/// deltaTime 0.02 and speed 10 give t 0.2, so 20% per tick.
	/// </summary>
	void FixedUpdate()
	{
		if(!is_use)
		{
			return;
		}

		if(div)
		{
			// 이동
			Vector3 new_pos = Vector3.zero;
			new_pos = Vector3.Lerp(transform.position, div_pos, Time.deltaTime * div_speed);

			// Within 0.05 of the slot the card shows its face and eases slightly slower.
			if(Vector3.Distance(div_pos, transform.position) < 0.05f)
			{
				new_pos = Vector3.Lerp(transform.position, div_pos, Time.deltaTime * div_speed * 0.9f);
				Open_Card(div_card);
			}
			else
			{
				new_pos = Vector3.Lerp(transform.position, div_pos, Time.deltaTime * div_speed);
			}

			// Unity's Vector3 equality is approximate, so the slide ends once a step becomes
			// negligible, and the card then snaps exactly to the target.
			if(transform.position == new_pos)
			{
				div = false;
				Open_Card(div_card);
				transform.position = div_pos;
			}
			else
			{
				transform.position = new_pos;
			}
		}
		else if(change > 0)
		{
			Vector3 new_pos = Vector3.zero;
			Vector3 end_pos = div_startPos;

			if(change == 2) end_pos = div_pos;

			new_pos = Vector3.Lerp(transform.position, end_pos, Time.deltaTime * change_speed);

			if(change == 1)
			{
				new_pos = Vector3.Lerp(transform.position, end_pos, Time.deltaTime * change_speed);

				// On the outbound leg, within 0.1 the step is forced to zero, so the equality
				// check below switches to the return leg at once.
				if(Vector3.Distance(end_pos, transform.position) < 0.1f)
				{
					new_pos = transform.position;
				}
			}
			else if(change == 2)
			{
				new_pos = Vector3.Lerp(transform.position, end_pos, Time.deltaTime * change_speed);

				if(Vector3.Distance(end_pos, transform.position) < 0.1f)
				{
					Open_Card(div_card);
				}
			}

			if(transform.position == new_pos)
			{
				if(change == 2)
				{
					change = 0;
					Open_Card(div_card);
				}
				else if(change == 1)
				{
					// Outbound leg done: snap to div_startPos and head back to div_pos.
					change = 2;
					transform.position = end_pos;
				}
			}
			else
			{
				transform.position = new_pos;
			}
		}
		else if(open)
		{
			// 이동
			Vector3 new_pos = Vector3.zero;
			new_pos = Vector3.Lerp(transform.position, close_openPosEnd, Time.deltaTime * div_speed);

			if(Vector3.Distance(close_openPosEnd, transform.position) < 0.1f)
			{
				new_pos = Vector3.Lerp(transform.position, close_openPosEnd, Time.deltaTime * div_speed * 0.9f);
			}
			else
			{
				new_pos = Vector3.Lerp(transform.position, close_openPosEnd, Time.deltaTime * div_speed);
			}

			if(transform.position == new_pos)
			{
				open = false;
				transform.position = close_openPosEnd;
			}
			else
			{
				transform.position = new_pos;
			}
		}
		else if(cutting)
		{
			// 이동
			Vector3 new_pos = Vector3.zero;
			new_pos = Vector3.Lerp(transform.position, cutting_pos, Time.deltaTime * cutting_UPSpeed);

			if(Vector3.Distance(cutting_pos, transform.position) < 0.1f)
			{
				new_pos = Vector3.Lerp(transform.position, cutting_pos, Time.deltaTime * cutting_UPSpeed * 0.9f);
			}
			else
			{
				new_pos = Vector3.Lerp(transform.position, cutting_pos, Time.deltaTime * cutting_UPSpeed);
			}

			if(transform.position == new_pos)
			{
				cutting = false;
				transform.position = cutting_pos;
			}
			else
			{
				transform.position = new_pos;
			}
		}

		// poker
		if(poker_selCard)
		{
			// 이동
			Vector3 new_pos = Vector3.zero;
			new_pos = Vector3.Lerp(transform.position, poker_selCardPos, Time.deltaTime * div_speed);

			if(Vector3.Distance(poker_selCardPos, transform.position) < 0.1f)
			{
				new_pos = Vector3.Lerp(transform.position, poker_selCardPos, Time.deltaTime * div_speed * 0.9f);
			}
			else
			{
				new_pos = Vector3.Lerp(transform.position, poker_selCardPos, Time.deltaTime * div_speed);
			}

			if(transform.position == new_pos)
			{
				poker_selCard = false;
				transform.position = poker_selCardPos;
			}
			else
			{
				transform.position = new_pos;
			}
		}
	}

	/// <summary>
	/// Coroutine that flips the card about y to show index. Each step turns -500 × deltaTime
	/// degrees, about -10 at 0.02, and eulerAngles.y wraps, so it counts down from 360. Reaching
	/// 270 or less snaps it to 90 with the new face, and the turn continues toward 0. Once y wraps
	/// past 0 to above 200 the loop ends. At most 100 steps run, each waiting 0.001 s, which is
	/// about one frame.
	/// </summary>
	public IEnumerator Arrange_ChangeCard(byte index)
	{
		bool rotate				= false;

		// 초기화
		transform.rotation				= Quaternion.Euler(new Vector3(0f, 0f, 0f));

		// 흔들림 범위는 정함
		for(int i = 0; i < 100; i++)
		{
			// 돌림
			transform.Rotate(new Vector3(0f, -500f * Time.deltaTime, 0f));

			// 체크
			if(transform.eulerAngles.y > 90)
			{
				if(transform.eulerAngles.y <= 270)
				{
					// 90도를 넘어가는 순간 강제로 넘긴다
					if(transform.eulerAngles.y != 0)
					{
						transform.rotation		= Quaternion.Euler(new Vector3(0f, 90f, 0f));
						rotate					= true;
						Open_Card(index);
						div_card				= index;
					}
				}
			}

			if(rotate)
			{
				if(transform.eulerAngles.y > 200)
				{
					break;
				}
			}

			// 잠시 대기
			yield return new WaitForSeconds(0.001f);
		}
	}

	/// <summary>
	/// 닫힘카드에서 오픈카드로 변한다.(인덱스를 신지 못할경우는 255를 넘겨준다)
	/// </summary>
	/// <param name="index">색깔과 숫자를 구할수 있는 변수. 할수 없을경우에는 255</param>
	public void Open_CloseCard(byte index, int pos, byte[,] rankCard)	// 0 ~ 51
	{
		// In Stand only the first two cards slide in from close_openPosStart; in other games every
		// card does.
		if((Mng_Game.instance.game_id == (int)Game_Type.Stand && num <= 1) || Mng_Game.instance.game_id != (int)Game_Type.Stand)
		{
			transform.position	= close_openPosStart;
			open				= true;
		}

		Open_Card(index);
		div_card	= index;

		if(Mng_Game.instance.game_id == (int)Game_Type.Poker)
		{
			bool isOpen = false;

			// A poker card stays plain only if index appears among the five entries of row pos in
			// rankCard; otherwise the overlay marks it. rankCard needs at least five columns.
			for(byte i = 0 ; i < 5 ; i++)
			{
				if(rankCard[pos, i] == index)
				{
					isOpen = true;
				}
			}

			Show_NotUse(!isOpen);
		}
		else
		{
			Show_NotUse(false);
		}
	}

	public void Abandon_Card(byte index, bool showBlackBlending)	// 0 ~ 51
	{
		// Sets the face without any movement; the overlay shows when showBlackBlending is true.
		Open_Card(index);

		div_card	= index;

		Show_NotUse(showBlackBlending);
	}

	public static string Get_CardSprName(byte index, bool ismy)
	{
		string sprName = "card_back";

		// 한장카드
		if(Mng_Game.instance.game_id == (int)Game_Type.Stand)
		{
			// Stand uses 20 indices, two sprites for each rank 1 to 10; any other index keeps
			// card_back.
			if(index == 0) sprName = "card_1_01";
			else if(index == 1) sprName = "card_1_02";
			else if(index == 2) sprName = "card_2_01";
			else if(index == 3) sprName = "card_2_02";
			else if(index == 4) sprName = "card_3_01";
			else if(index == 5) sprName = "card_3_02";
			else if(index == 6) sprName = "card_4_01";
			else if(index == 7) sprName = "card_4_02";
			else if(index == 8) sprName = "card_5_01";
			else if(index == 9) sprName = "card_5_02";
			else if(index == 10) sprName = "card_6_01";
			else if(index == 11) sprName = "card_6_02";
			else if(index == 12) sprName = "card_7_01";
			else if(index == 13) sprName = "card_7_02";
			else if(index == 14) sprName = "card_8_01";
			else if(index == 15) sprName = "card_8_02";
			else if(index == 16) sprName = "card_9_01";
			else if(index == 17) sprName = "card_9_02";
			else if(index == 18) sprName = "card_10_01";
			else if(index == 19) sprName = "card_10_02";
		}
		// 52 카드
		else
		{
			if(Mng_Game.instance.game_id == (int)Game_Type.Baduk)
			{
				sprName = "Card_b_";

				// ismy picks the _b_ sprite set for the local seat and the _s_ set for other
				// seats.
				if(!ismy) sprName = "Card_s_";
			}
			else if(Mng_Game.instance.game_id == (int)Game_Type.Poker)
			{
				sprName = "Card_Poker_b_";

				if(!ismy) sprName = "Card_Poker_s_";
			}

			if(index != G.NOT_USE_CELL)
			{
				// Rank is index mod 13 plus 1, and suit is index / 13: index 25 gives rank 13 (k)
				// and suit 1 (Heart), so a Baduk card for the local seat becomes Card_b_h_k.
				int t_num	= (index - (13 * (index / 13))) + 1;
				int t_trum	= index / 13;

				string midStr = t_num.ToString();
				if(t_num == 1) midStr = "a";
				else if(t_num == 11) midStr = "j";
				else if(t_num == 12) midStr = "q";
				else if(t_num == 13) midStr = "k";

				if(t_trum == Clover)
				{
					sprName += "c_" + midStr;
				}
				else if(t_trum == Heart)
				{
					sprName += "h_" + midStr;
				}
				else if(t_trum == Diamond)
				{
					sprName += "d_" + midStr;
				}
				else if(t_trum == Spade)
				{
					sprName += "s_" + midStr;
				}
			}
			else
			{
                // An unknown card gets the game prefix followed by back.
                sprName += "back";
			}
		}

		return sprName;
	}

	/// <summary>
	/// Stand assigns the sprite name directly; other games go through Mng_Util.Atlas_SpriteGameID.
	/// Seat 0 always gets the local-player sprite set.
	/// </summary>
	public void Open_Card(byte index)	// 0 ~ 51
	{
		// 한장패
		if(Mng_Game.instance.game_id == (int)Game_Type.Stand)
		{
			if(rpos == 0)
			{
				spr_card.spriteName = Get_CardSprName(index, true);
			}
			else
			{
				spr_card.spriteName = Get_CardSprName(index, false);
			}
		}
		else
		{
			if(rpos == 0)
			{
				Mng_Util.instance.Atlas_SpriteGameID(spr_card.transform, Get_CardSprName(index, true));
			}
			else
			{
				Mng_Util.instance.Atlas_SpriteGameID(spr_card.transform, Get_CardSprName(index, false));
			}
		}
	}
}
