/*
 * Lets the player peel a face-down card's back cover away to reveal the face underneath, then
 * passes the hand's rank text to Mng_Game.Show_DivJokbo. A Show method sets the face sprite,
 * resets the cover and arms the card. While the card is pressed, FixedUpdate offsets the cover by
 * the drag from the press point, and releasing ends the reveal. If the auto_open option reads
 * "True", the cover instead slides off by itself after a short delay.
 */
using UnityEngine;

public class Card_Zzoigi : MonoBehaviour
{
	public bool is_pressed					= false;
	
	public Vector3 prev_mousePosition		= Vector3.zero;

	Transform trans_back;

	UISprite spr_card;

	Vector3 init_pos;

	public bool is_use;

	float auto_openDelay;

	string rank_text;

	Vector3 init_localPos;

	void Start()
	{
		if(transform.FindChild("Sprite_Card") != null)
		{
			spr_card = transform.FindChild("Sprite_Card").GetComponent<UISprite>();
		}

		trans_back = transform.FindChild("Sprite_Back");
	}

	public void Create_ZzoigiCard()
	{
		// Remembers the layout position so Show_ZzoigiCard can restore it after the card is parked
		// off screen.
		init_pos = transform.localPosition;

		transform.localPosition	= new Vector3(10000f, 0f, 0f);
	}

	public void Show_ZzoigiCard(byte index, string rankText)
	{
		transform.localPosition	= init_pos;

		trans_back.localPosition = init_localPos = Vector3.zero;

		is_pressed				= false;
		is_use					= true;

		auto_openDelay			= 0f;

		if(Mng_Game.instance.game_id != (int)Game_Type.Stand)
		{
			Mng_Util.instance.Atlas_SpriteGameID(spr_card.transform, Card.Get_CardSprName(index, true));
		}
		else
		{
			spr_card.spriteName = Card.Get_CardSprName(index, true);
		}

		
		// Resets the auto-open option to the string False on every show.
		Mng_Option.instance.auto_open = "False";

		rank_text = rankText;
	}

	public void Show_ZzoigiDivCard(byte index, string rankText)
	{
		trans_back.localPosition = init_localPos = Vector3.zero;

		is_pressed				= false;
		is_use					= true;

		auto_openDelay			= 0f;

		if(spr_card != null)
		{
			Mng_Util.instance.Atlas_SpriteGameID(spr_card.transform, Card.Get_CardSprName(index, true));
		}

		Mng_Option.instance.auto_open = "False";

		rank_text = rankText;
	}

	void FixedUpdate()
	{
		if(!is_use)
		{
			return;
		}

		if(is_pressed)
		{
			float dirX	= Input.mousePosition.x - prev_mousePosition.x;
			float dirY	= Input.mousePosition.y - prev_mousePosition.y;

			Vector3 moveValue	= new Vector3(dirX, dirY, 0);

			// Only rightward and downward drags move the cover: a drag of (+20, +15) becomes (20,
			// 0).
			if(moveValue.x < 0) moveValue.x = 0f;
			if(moveValue.y > 0) moveValue.y = 0f;

			// 카드의 이동 방향의 역방향으로 밀어낸다
			trans_back.localPosition	= moveValue;
		}
		else
		{
			if(Mng_Option.instance.auto_open == "True")
			{
				auto_openDelay += Time.deltaTime;

				// After 0.6 s the cover drops 0.4 units per tick, so starting from y 0 it passes
				// -35 after 88 ticks.
				if(auto_openDelay >= 0.6f)
				{
					trans_back.localPosition	= new Vector3(trans_back.localPosition.x, trans_back.localPosition.y - 0.4f, trans_back.localPosition.z);

					if(trans_back.localPosition.y < -35f)
					{
						auto_openDelay	= 0f;
						is_use			= false;

						Mng_Game.instance.Show_DivJokbo(true, rank_text);
					}
				}
			}
		}
	}

	public void OnPress(bool pressed)
	{
		if(!is_use)
		{
			return;
		}

		// Releasing finishes the reveal however far the cover was dragged.
		if(!pressed)
		{
			is_use		= false;
			Mng_Game.instance.Show_DivJokbo(true, rank_text);
		}
		else
		{
			prev_mousePosition			= Input.mousePosition;
			Mng_Game.instance.Card_ZzoigiPress();
		}
		is_pressed	= pressed;
	}

	/// <summary>
	/// isAll parks the whole card; otherwise only the cover moves off, leaving the face visible. In
	/// both cases input and auto-open stop.
	/// </summary>
	public void Hide(bool isAll)
	{
		if(isAll)
		{
			transform.localPosition	= new Vector3(10000f, 0f, 0f);
		}
		else
		{
			trans_back.localPosition	= new Vector3(10000f, 0f, 0f);
		}
		is_use	= false;
	}
}
