/*
 * Animates a text element's y scale. It grows from 0 toward a 0.2 cap for 3 seconds, then shrinks
 * to 0, and the component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class textInfo : MonoBehaviour
{
    float timer;
    float speed;
    float x, y, z;
    // Start is called before the first frame update
    void Start()
    {
        speed = 0.8f;
       x = transform.localScale.x;
       y = 0;
       z = transform.localScale.z;
        transform.localScale = new Vector3(x, y, z);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // At 0.8 per second the cap is reached after 0.25 seconds, and the shrink takes another
        // 0.25.
        if (timer > 3)
        {
            y -= Time.deltaTime * speed;

            if (y < 0)
            {
                y = 0;
                transform.localScale = new Vector3(x, 0, z);
                Destroy(this);
            }
        }
        else
        {
            y += Time.deltaTime * speed;
            if (y > 0.2f)
            {
                y = 0.2f;
            }
        }
        
        transform.localScale = new Vector3(x, y, z);
    }
}
