/*
 * Shows a full-screen panel that covers the view (fade out) or uncovers it (fade in), then
 * notifies a caller through SendMessage with On_FadeOutEnd or On_FadeInEnd and the fade id.
 * Fade_Out and Fade_In only set state, and Update applies it. Alpha jumps straight to 1 or 0, so a
 * fade completes in the first Update that runs. The panel is hidden by moving it 10000 units to
 * the side rather than by disabling it.
 */
using UnityEngine;

public class Fade_InOut : MonoBehaviour
{
	public	bool			show_whenStart;

	[System.NonSerialized]
	public	bool			is_active;
	[System.NonSerialized]
	public	bool			is_fadeout;
	[System.NonSerialized]
	public	bool			is_fadeEnd;

	UIPanel					fade_texture;
	float					cur_alpha;

	MonoBehaviour			parent_monoBehaviour;

	bool					is_autoFadeIn;
	string					fade_id;

	void Awake()
	{
		fade_texture = GetComponent<UIPanel>();

		if(!show_whenStart)
		{
			transform.localPosition = new Vector3(10000f, 0f, transform.localPosition.z);
		}
		else
		{
			transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
		}
	}

	public void Black_Screen()
	{
		transform.localPosition	= new Vector3(0f, 0f, transform.localPosition.z);
		cur_alpha				= 1f;
		fade_texture.alpha		= 1f;
	}

	public void Fade_Out(string id, MonoBehaviour parentMonoBehaviour, bool isAutoFadeIn)
	{
		fade_id					= id;
		parent_monoBehaviour	= parentMonoBehaviour;
		is_autoFadeIn			= isAutoFadeIn;
		is_active				= true;
		is_fadeout				= true;
		is_fadeEnd				= false;

		transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
		cur_alpha				= 0f;
		fade_texture.alpha		= 0f;
	}

	public void Fade_In(string id, MonoBehaviour parentMonoBehaviour)
	{
		fade_id					= id;
		parent_monoBehaviour	= parentMonoBehaviour;
		is_active				= true;
		is_fadeout				= false;
		is_fadeEnd				= false;

		transform.localPosition	= new Vector3(0f, 0f, transform.localPosition.z);
		cur_alpha				= 1f;
		fade_texture.alpha		= 1f;
	}
	
	// Update is called once per frame
	void Update()
	{
		// 패킷을 받는 도중에는 페이드를 실행시키지 않는다.
		// 결과 보여주기 중에 로비복귀 연타할 적에 버그발생해서 추가함
		if(is_active)
		{
			// Any value other than -1 holds the fade until Mng_TCP finishes its resumed packet.
			if(Mng_TCP.instance.resumed_recvProto != -1) return;

			if(is_fadeout)
			{
				cur_alpha	= 1f;
			}
			else
			{
				cur_alpha	= 0f;
			}

			fade_texture.alpha = cur_alpha;

			// Alpha가 완료되면 activity를 false 시킨다.
			if((is_fadeout && cur_alpha >= 1f) || (!is_fadeout && cur_alpha <= 0f))
			{
				is_fadeEnd = true;
				is_active = false;

				if(!is_fadeout)
				{
					transform.localPosition = new Vector3(10000f, 0f, transform.localPosition.z);

					// The parent needs a method with this name; by default SendMessage logs an
					// error when no receiver exists.
					if(parent_monoBehaviour != null) parent_monoBehaviour.SendMessage("On_FadeInEnd", fade_id);
				}
				else
				{
					if(parent_monoBehaviour != null) parent_monoBehaviour.SendMessage("On_FadeOutEnd", fade_id);

					if(is_autoFadeIn)
					{
						// With auto fade in, the fade in completes on the next Update, so both
						// messages arrive on consecutive frames.
						Fade_In(fade_id, parent_monoBehaviour);
					}
				}
			}
		}
	}
}
