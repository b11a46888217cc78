/*
 * Animates a looping bar on a loading screen that survives scene loads: the bar widens by 5 units
 * per frame and restarts from 0 on reaching its starting width.
 */
using UnityEngine;

public class Loading_Window : MonoBehaviour
{
	UISprite spr_bar;
	float width;

	float width_full;

	void Start()
	{
		spr_bar	= transform.FindChild("Sprite_Bar").GetComponent<UISprite>();
		width_full = spr_bar.width;

		if(Mng_UI.instance.game_id == (int)Game_Type.Poker)
		{
			Mng_Util.instance.HideZ(transform.FindChild("Sprite_BackgroundBaduk").transform);
		}

		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		width += 5;
		spr_bar.width = (int)width;

		if(width >= width_full)
		{
			width = 0;
		}
	}
}
