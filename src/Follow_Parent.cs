/*
 * Keeps a shadow sprite pinned at a fixed offset in another object's local space, copies that
 * object's alpha, and destroys itself once the alpha reaches 0. Create must run before the first
 * Update.
 */
using UnityEngine;

public class Follow_Parent : MonoBehaviour
{
	Transform	follow_trans;
	Vector3		offset;
	bool		is_use;

	UISprite	sprite;
	UISprite	sprite_parent;
	
	// Update is called once per frame
	void Update()
	{
		if(is_use)
		{
			if(follow_trans != null)
			{
				transform.position	= follow_trans.TransformPoint(offset);
			}
			else
			{
				is_use = false;
			}

			sprite.alpha	= sprite_parent.alpha;

			if(sprite.alpha <= 0) Destroy(gameObject);
		}
	}

	public void Create(Transform t, Vector3 os)
	{
		follow_trans	= t;
		offset			= os;
		is_use			= true;
		sprite			= transform.FindChild("Shadow").GetComponent<UISprite>();
		sprite_parent	= t.GetComponent<UISprite>();
	}
}
