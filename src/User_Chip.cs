/*
 * Animates a flying chip sprite: Create sets a velocity from a seat position, then FixedUpdate
 * moves, spins and fades it until the object is destroyed. Create must run first because it sets
 * the sprite and the velocity that FixedUpdate uses. It also spawns a matching chip model on the
 * UI root that follows this object.
 */
using UnityEngine;

public class User_Chip : MonoBehaviour {

    /// <summary>
    /// Velocity in local units per second, set once in Create and damped near the end of life.
    /// </summary>
    float vx;
    float vy;
    float power;

    bool is_destroy;

    UISprite sprite;

    /// <summary>
    /// Fade rate in alpha per second, and the wait before fading starts.
    /// </summary>
    float alpha_OS;
    float alpha_delay;

    /// <summary>
    /// Seconds of normal flight; once 0.1 or less remains, velocity damping begins on each step.
    /// </summary>
    float life_time = 1;

    /// <summary>
    /// Chip unit codes passed to Create to choose which chip model is spawned.
    /// </summary>
    public static int Chun=0;
    public static int Man=1;
    public static int UK=2;

    /// <summary>
    /// rpos picks a direction for seats 0 to 4; any other value leaves vx and vy unchanged (zero on
    /// a fresh chip) and keeps power and wide from Mng_UI. unit must equal Chun, Man or UK so that
    /// a model is found.
    /// </summary>
    public void Create(int rpos,int unit)
    {
		life_time=Mng_UI.instance.test_lifeTime;
		power=Mng_UI.instance.test_chipSpeedOffset;
		float wide=Mng_UI.instance.test_chipWideOffset;

		if(rpos == 0){
			vy = Mng_UI.instance.test_chipVY;
			vx = Mng_UI.instance.test_chipVX;
		}
		else if(rpos == 1){
			vy = Mng_UI.instance.test_chipVY;
			vx = Mng_UI.instance.test_chipVX;
		}
		else if(rpos ==2){
			vy = Mng_UI.instance.test_chipVY;
			vx = Mng_UI.instance.test_chipVX;
		}
		else if(rpos ==3){
			vy = Mng_UI.instance.test_chipVY;
			vx = Mng_UI.instance.test_chipVX;
		}
		else if(rpos ==4){
			vy = Mng_UI.instance.test_chipVY;
			vx = Mng_UI.instance.test_chipVX;
		}

		// These fixed presets replace the Mng_UI values for seats 0 to 4. Example for seat 1: vx
		// 3.75, vy 1, power 293, so with no jitter the chip moves at 1098.75 by 293 local units
		// per second.
		if(rpos ==0)
		{
			vx=1f;
			vy=1.85f;
			power=400;
			wide=0.8f;
		}	
		else if(rpos ==1)
		{
			vx=3.75f;
			vy=1;
			power=293;
			wide=1;
		}
		else if(rpos ==2)
		{
			vx=3.75f;
			vy=-0.4f;
			power=293;
			wide=1;
		}
		else if(rpos ==3)
		{
			vx=-3.75f;
			vy=-0.4f;
			power=293;
			wide=1;
		}
		else if(rpos ==4)
		{
			vx=-3.75f;
			vy=1;
			power=293;
			wide=1;
		}

		// Adds jitter in [-wide/2, wide/2) to each axis before scaling; with wide 1, vx shifts by
		// up to 0.5 either way.
		vx+=(Random.Range(0f,wide)-wide*0.5f);
		vy+=(Random.Range(0f,wide)-wide*0.5f);

		vx*=power;
		vy*=power;

        is_destroy = false;

        sprite = GetComponent<UISprite>();

        sprite.depth = 20;

        // Random delay of up to 0.4 s and a fade rate of 1 to 4 per second; at rate 2, a fully
        // opaque chip vanishes 0.5 s after the delay ends.
        alpha_delay = Random.Range(0f, 0.4f);
		alpha_OS = Random.Range (1f, 4f);

        Transform tr=null;
		if (unit == Chun)
		{
			tr = Mng_Model.instance.Get_Model ("UI/User_ChipChunS", Mng_UI.instance.ui_root);
		}
		else if (unit == Man)
		{
			tr = Mng_Model.instance.Get_Model ("UI/User_ChipManS", Mng_UI.instance.ui_root);
		}
		else if (unit == UK)
		{
			tr = Mng_Model.instance.Get_Model ("UI/User_ChipUkS", Mng_UI.instance.ui_root);
		}

        // Places the model on the UI root at this chip's world position, then Follow_Parent keeps
        // it tied to this transform.
        tr.parent = Mng_UI.instance.ui_root;
        tr.localScale = Vector3.one;
        tr.localPosition = Vector3.zero;
        tr.position=this.transform.position;
        tr.GetComponent<Follow_Parent>().Create(transform, Vector3.zero);

    }
	
    /// <summary>
    /// Time.deltaTime inside FixedUpdate gives the fixed step length, so motion and fading advance
    /// once per physics step.
    /// </summary>
    void FixedUpdate()
    {
        if (alpha_delay > 0)
        {
            alpha_delay -= Time.deltaTime;
        }
        else
        {
            sprite.alpha -= alpha_OS * Time.deltaTime;
            // The chip is also removed when its sprite is deactivated elsewhere, not only when it
            // has fully faded.
            if (sprite.alpha <= 0 || sprite.gameObject.activeSelf == false)
            {
                Destroy(gameObject);
            }
        }

        // is_destroy only stops the life countdown once it reaches zero; it does not remove the
        // object.
        if (!is_destroy)
        {
            //속도를 주어서 살아 있을 시간이 남아 있다면
            life_time -= Time.deltaTime;
            if (life_time <= 0)
            {
                is_destroy = true;
            }
        }

        // Multiplies velocity by test_chipSpeedDownInit on every step from here on, so a factor
        // below 1 slows the chip geometrically.
        if (life_time <= 0.1f)
        {
            vx = vx * Mng_UI.instance.test_chipSpeedDownInit;
            vy = vy * Mng_UI.instance.test_chipSpeedDownInit;
        }


        transform.localPosition = new Vector3(transform.localPosition.x + vx * Time.deltaTime, transform.localPosition.y + vy * Time.deltaTime, transform.localPosition.z);
        // Spins around z by -test_chipRotateSpeed degrees per second.
        transform.Rotate(new Vector3(0, 0, -Mng_UI.instance.test_chipRotateSpeed * Time.deltaTime));
    }


    // Update is called once per frame
    void Update()
    {

    }
}
