/*
 * Pulses a UI element's scale. It starts from zero and swings between a base of 0.2 and base times
 * scale, slows after the second return to base, and after 4.5 seconds removes itself and clears
 * the Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleZfromZeroUI : MonoBehaviour
{
    float sc;
    float startSc;
    int step;

    public Vector3 startScaleSize;
    public float scale;
    public float zoomSpeed;
    public float startSpeed;

    public float timerEnd;

    float speed;
    int trig;
    void Start()
    {
        // Inspector values for both speeds are replaced by 5 and 0.1 on every start.
        startSpeed = 5f;
        zoomSpeed = 0.1f;
        transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        sc = transform.localScale.x;
        startSc = sc;
        speed = startSpeed;
        if (speed == 0) { speed = 0.3f; }
        // With the default 1.05 the peak is 0.2 × 1.05 = 0.21.
        if (scale == 0) { scale = 1.05f; }
        // Shrinking from sc 0.01 drops below base at once, so growth starts and the first cycle is
        // counted (trig 1).
        step = 1;
        sc = 0.01f;
        transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        timerEnd += Time.deltaTime;
        // Destroy takes effect at frame end, so the rest of this Update still runs.
        if (timerEnd > 4.5f) { Destroy(this); GetComponent<Text>().text = ""; }

        if (step == 0)
        {
            sc += Time.deltaTime * speed;
            transform.localScale = new Vector3(sc, sc, 1);
            if (sc > startSc * scale)
            {
                step = 1;
            }
        }
        else
        {
            sc -= Time.deltaTime * speed;
            transform.localScale = new Vector3(sc, sc, 1);
            if (sc < startSc)
            {
                step = 0;
                trig++;
                // On the second dip below base (trig 2), speed drops from 5 to 0.1 per second.
                if (trig > 1)
                {
                    speed = zoomSpeed;
                }
            }
        }
    }
}
