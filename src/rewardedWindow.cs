/*
 * Moves the reward window to its parent's origin and reveals the hidden no-thanks button about 1.5
 * seconds later.
 */
using UnityEngine;

public class rewardedWindow : MonoBehaviour
{
    float timer;
    public GameObject b_nothx;

    void ShowRewardWindow()
    {
        transform.localPosition = Vector3.zero;
        // A timer above zero means the countdown is running; resetting it to 0 stops it.
        timer = 0.01f;
        b_nothx.active = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer += Time.deltaTime;
            if (timer > 1.5f) { b_nothx.active = true; timer = 0; }
        }
    }
}
