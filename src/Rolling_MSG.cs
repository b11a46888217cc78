/*
 * Rotates three stacked labels through a list of messages. After each 7-second pause, all labels
 * slide upward until the next label reaches the middle slot. The label that passed the middle is
 * then moved back to the third slot with the next message.
 */
using UnityEngine;

public class Rolling_MSG : MonoBehaviour {

	bool rolling = false;

	float delay = 7;		// 7초마다 롤링

	/// <summary>
	/// Call only after Start has filled label; rollingMsg needs at least three entries.
	/// </summary>
	public void Create(string[] rollingMsg)
	{
		rolling_msg = rollingMsg;
		
		for (int i = 0; i < 3; i++) {
			label[i].text = rolling_msg[i];
		}
	}

	UILabel[] label = new UILabel[3];
	Vector3[] init_pos = new Vector3[3];
	/// <summary>
	/// Index of the label that stops next in the middle slot; it cycles 2, 0, 1.
	/// </summary>
	int next_center = 2;
	/// <summary>
	/// Starts at 2 because Create already shows messages 0 to 2.
	/// </summary>
	int cur_text = 2;
	string[] rolling_msg;

	void Start()
	{
		for (int i = 0; i < 3; i++) {
			label[i] = transform.FindChild("Label" + i).GetComponent<UILabel>();
			init_pos[i] = label[i].transform.localPosition;
		}
	}

	void Update()
	{
		if (rolling == false)
		{
			delay -= Time.deltaTime;
	
			if (delay <= 0)
			{
				delay = 7;
				rolling = true;
			}
		}
		else
		{
			for (int i = 0; i < 3; i++) {
				// The step is 0.5 per frame, so scroll speed follows frame rate.
				label[i].transform.localPosition = new Vector3(label[i].transform.localPosition.x, label[i].transform.localPosition.y + 0.5f, label[i].transform.localPosition.z);
			}

			// This needs init_pos[2].y below init_pos[1].y, otherwise the roll stops at once.
			if (label[next_center].transform.localPosition.y >= init_pos[1].y)
			{
				rolling = false;

				cur_text++;

				// With three messages, cur_text goes 2 to 3, which wraps to 0.
				if (cur_text >= rolling_msg.Length)
				{
					cur_text = 0;
				}

				if (next_center == 1)
				{
					label[2].transform.localPosition = new Vector3(init_pos[2].x, init_pos[2].y, init_pos[2].z);
					label[2].text = rolling_msg[cur_text];
				}
				else if (next_center == 2)
				{
					label[0].transform.localPosition = new Vector3(init_pos[2].x, init_pos[2].y, init_pos[2].z);
					label[0].text = rolling_msg[cur_text];
				}
				else if (next_center == 0)
				{
					label[1].transform.localPosition = new Vector3(init_pos[2].x, init_pos[2].y, init_pos[2].z);
					label[1].text = rolling_msg[cur_text];
				}

				next_center++;

				if (next_center > 2)
				{
					next_center = 0;
				}
			}
		}
	}
}
