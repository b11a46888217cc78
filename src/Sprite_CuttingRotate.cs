/*
 * Spins the object about Y at -100 degrees per second; Init resets it to no rotation.
 */
using UnityEngine;

public class Sprite_CuttingRotate : MonoBehaviour
{
    public void Init()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }

    void Update()
    {
        transform.Rotate(new Vector3(0f, -100f * Time.deltaTime, 0f));
        
        // Y reads from 0 to 360, so once it wraps past 0 and falls to 270 it snaps to 90.
        if (transform.eulerAngles.y > 90f)
        {
            if (transform.eulerAngles.y <= 270f)
            {
                if (transform.eulerAngles.y != 0f)
                    transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
            }
        }
    }
}
