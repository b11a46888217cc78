/*
 * Shows a short message that stacks below earlier ones, removes itself after three seconds and
 * moves the remaining messages up one row.
 */
using UnityEngine;

public class Macro_Text : MonoBehaviour
{
	float update_pos		= 0f;
	float life_time			= 3f;

	float origin			= 187f;
	float size				= 30f;

	public void Create(string msg)
	{
		Object[] texts = GameObject.FindObjectsOfType(typeof(Macro_Text));
		// The count includes this object, so the first message sits at y 187, the second at 157
		// and the third at 127.
		transform.localPosition	= new Vector3(0f, origin - ((texts.Length - 1) * size), 0f);

		transform.FindChild("Label").GetComponent<UILabel>().text	= msg;

		transform.GetComponent<UISprite>().depth			= 11;
		transform.FindChild("Label").GetComponent<UILabel>().depth	= 12;
	}

	void Update()
	{
		Update_LifeTime();
	}

	void Update_LifeTime()
	{
		if(life_time > 0f)
		{
			life_time -= Time.deltaTime;

			if(life_time <= 0f)
			{
				Destroy(transform.gameObject);

				// Destroy takes effect at the end of the frame, so this object is still found here
				// and shifted along with the rest.
				Object[] texts = GameObject.FindObjectsOfType(typeof(Macro_Text));
				for(int i = 0 ; i < texts.Length ; i++)
				{
					Macro_Text mt = texts[i] as Macro_Text;
					mt.transform.localPosition = new Vector3(0f, mt.transform.localPosition.y + size, 0f);
				}
			}
		}
	}

	/// <summary>
	/// update_pos holds the remaining distance: the object rises 6 units per call until update_pos
	/// reaches 0 or below.
	/// </summary>
	void Update_Pos()
	{
		if(update_pos > 0f)
		{
			update_pos -= 6f;

			transform.localPosition	= new Vector3(0f, (transform.localPosition.y + 6f), 0f);
		}
	}
}
